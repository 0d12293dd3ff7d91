/*
 * Reads values back from a stream in the layout DataWriter produces, so callers must read in the
 * same order the writer wrote. Fixed-size values are copied into _buffer, then into the
 * overlapping fields of TypeReinterpreter, and read back as the wanted type in the platform's
 * native byte order. Strings and byte arrays are read as a four-byte length followed by that many
 * bytes, fetched in chunks of up to 4096. The buffers and the decoder are reused across calls, so
 * one instance must not be used from several threads at once.
 */
using System;
using System.IO;
using System.Text;

namespace ZENVAFEN.Core.Serialization
{
    public class DataReader
    {
        private const int BUFFER_SIZE = 4096;
        private Stream _stream;
        /// <summary>
        /// Strict UTF-8 without a byte-order mark: invalid byte sequences throw instead of becoming
        /// replacement characters.
        /// </summary>
        private Encoding _encoding = new UTF8Encoding(false, true);
        private Decoder _decoder;
        private TypeReinterpreter _typeReinterpreter = new TypeReinterpreter();
        private byte[] _buffer = new byte[BUFFER_SIZE];
        private char[] _charBuffer = new char[BUFFER_SIZE + 1];
        
        public DataReader(Stream stream)
        {
            _stream = stream;
            _decoder = _encoding.GetDecoder();
        }

        public bool ReadBool()
        {
            ReadFromStream(1);
            // Any non-zero byte reads as true, not just the 1 that DataWriter writes.
            return _typeReinterpreter._byte1 != 0;
        }

        public byte ReadByte()
        {
            ReadFromStream(1);
            return _typeReinterpreter._byte1;
        }

        public sbyte ReadSByte()
        {
            ReadFromStream(1);
            return _typeReinterpreter._sbyte1;
        }

        public short ReadShort()
        {
            ReadFromStream(2);
            return _typeReinterpreter._short1;
        }

        public ushort ReadUShort()
        {
            ReadFromStream(2);
            return _typeReinterpreter._ushort1;
        }

        public int ReadInt()
        {
            ReadFromStream(4);
            return _typeReinterpreter._int1;
        }

        public uint ReadUInt()
        {
            ReadFromStream(4);
            return _typeReinterpreter._uint1;
        }

        public float ReadFloat()
        {
            ReadFromStream(4);
            return _typeReinterpreter._float1;
        }

        public double ReadDouble()
        {
            ReadFromStream(8);
            return _typeReinterpreter._double;
        }

        public long ReadLong()
        {
            ReadFromStream(8);
            return _typeReinterpreter._long;
        }

        public ulong ReadULong()
        {
            ReadFromStream(8);
            return _typeReinterpreter._ulong;
        }

        public string ReadString()
        {
            int numBytesToRead = ReadInt();
            StringBuilder stringBuilder = new StringBuilder();

            // Reads the length prefix in chunks, so 5000 bytes arrive as 4096 and then 904. The
            // decoder keeps a partly read multi-byte character between chunks, so a character
            // split at a boundary still decodes. A zero or negative length gives an empty string.
            while (numBytesToRead > 0)
            {
                int bytesToRead = Math.Min(numBytesToRead, BUFFER_SIZE);
                int bytesRead = _stream.Read(_buffer, 0, bytesToRead);

                // If the stream ends early, the loop stops and returns only what was decoded so
                // far instead of throwing.
                if (bytesRead <= 0)
                {
                    break;
                }

                // Each chunk is at most 4096 bytes; one that starts by ending a four-byte
                // character left in the decoder yields up to 4097 chars, which the buffer holds.
                int charsRead = _decoder.GetChars(_buffer, 0, bytesRead, _charBuffer, 0);
                
                stringBuilder.Append(_charBuffer, 0, charsRead);
                numBytesToRead -= bytesRead;
            }

            return stringBuilder.ToString();
        }

        public byte[] ReadByteArray()
        {
            int length = ReadInt();

            // A length of zero or less returns null, so an empty array written by DataWriter reads
            // back as null.
            if (length > 0)
            {
                using (MemoryStream memoryStream = new MemoryStream(Math.Min(length, BUFFER_SIZE)))
                {
                    int remaining = length;

                    while (remaining > 0)
                    {
                        int bytesRead = _stream.Read(_buffer, 0, Math.Min(remaining, BUFFER_SIZE));

                        if (bytesRead <= 0)
                        {
                            break;
                        }

                        memoryStream.Write(_buffer, 0, bytesRead);
                        remaining -= bytesRead;
                    }

                    return memoryStream.ToArray();
                }
            }

            return null;
        }

        private void ReadFromStream(int byteCount)
        {
            // ReadExactly throws EndOfStreamException if fewer than byteCount bytes remain. All
            // eight bytes are copied, but only the first byteCount are fresh; the rest are left
            // over from earlier reads and are ignored by the field each caller returns.
            _stream.ReadExactly(_buffer, 0, byteCount);
            _typeReinterpreter._byte1 = _buffer[0];
            _typeReinterpreter._byte2 = _buffer[1];
            _typeReinterpreter._byte3 = _buffer[2];
            _typeReinterpreter._byte4 = _buffer[3];
            _typeReinterpreter._byte5 = _buffer[4];
            _typeReinterpreter._byte6 = _buffer[5];
            _typeReinterpreter._byte7 = _buffer[6];
            _typeReinterpreter._byte8 = _buffer[7];
        }
    }
}
