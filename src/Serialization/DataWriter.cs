/*
 * Writes values to a stream in the layout DataReader reads. Fixed-size values are stored into a
 * TypeReinterpreter field, and their bytes are copied out through _buffer in the platform's native
 * order. A string is written as its UTF-8 byte count followed by the bytes. It is encoded in one
 * go when it fits in 4096 bytes and in chunks otherwise. The shared buffers and encoder mean one
 * instance must not be used from several threads at once.
 */
using System;
using System.IO;
using System.Text;

namespace ZENVAFEN.Core.Serialization
{
    public class DataWriter
    {
        private const int BUFFER_SIZE = 4096;
        private Stream _stream;
        /// <summary>
        /// Strict UTF-8 without a byte-order mark, so an unpaired surrogate throws rather than
        /// being written as a replacement.
        /// </summary>
        private Encoding _encoding = new UTF8Encoding(false, true);
        private Encoder _encoder;
        private int _maxChars;
        private TypeReinterpreter _typeReinterpreter = new TypeReinterpreter();
        private byte[] _buffer = new byte[BUFFER_SIZE];
        private char[] _charBuffer = new char[BUFFER_SIZE];

        public DataWriter(Stream stream)
        {
            _stream = stream;
            _encoder = _encoding.GetEncoder();
            // The largest number of chars whose worst-case encoding still fits in the 4096-byte
            // buffer, used as the chunk size for long strings.
            _maxChars = BUFFER_SIZE / _encoding.GetMaxByteCount(1);
        }

        public void Write(uint value)
        {
            _typeReinterpreter._uint1 = value;
            WriteToStream(sizeof(uint));
        }

        public void Write(int value)
        {
            _typeReinterpreter._int1 = value;
            WriteToStream(sizeof(int));
        }

        public void Write(bool value)
        {
            _typeReinterpreter._byte1 = value ? (byte)1 : (byte)0;
            WriteToStream(sizeof(byte));
        }

        public void Write(byte value)
        {
            _typeReinterpreter._byte1 = value;
            WriteToStream(sizeof(byte));
        }

        public void Write(sbyte value)
        {
            _typeReinterpreter._sbyte1 = value;
            WriteToStream(sizeof(sbyte));
        }

        public void Write(ushort value)
        {
            _typeReinterpreter._ushort1 = value;
            WriteToStream(sizeof(ushort));
        }

        public void Write(short value)
        {
            _typeReinterpreter._short1 = value;
            WriteToStream(sizeof(short));
        }

        public void Write(float value)
        {
            _typeReinterpreter._float1 = value;
            WriteToStream(sizeof(float));
        }

        public void Write(double value)
        {
            _typeReinterpreter._double = value;
            WriteToStream(sizeof(double));
        }

        public void Write(long value)
        {
            _typeReinterpreter._long = value;
            WriteToStream(sizeof(long));
        }

        public void Write(ulong value)
        {
            _typeReinterpreter._ulong = value;
            WriteToStream(sizeof(ulong));
        }

        public void Write(string value)
        {
            // GetByteCount throws on a null string, before anything is written.
            int byteCount = _encoding.GetByteCount(value);
            Write(byteCount);

            // Each char encodes to at least one byte, so byteCount <= 4096 also means value.Length
            // <= 4096, and the copy fits _charBuffer.
            if (byteCount <= BUFFER_SIZE)
            {
                for (int i = value.Length; --i >= 0; )
                {
                    _charBuffer[i] = value[i];
                }

                _encoder.GetBytes(_charBuffer, 0, value.Length, _buffer, 0, true);
                _stream.Write(_buffer, 0, byteCount);
            }
            else
            {
                int charCount = 0;
                int charIndex = 0;
                int remainingStringSize = value.Length;

                while (remainingStringSize > 0)
                {
                    charCount = Math.Min(remainingStringSize, _maxChars);

                    int charBufferIndex = 0;
                    for (int i = charIndex, end = charIndex + charCount; i < end; ++i)
                    {
                        _charBuffer[charBufferIndex++] = value[i];
                    }

                    // The encoder is flushed only on the last chunk, so a surrogate pair split
                    // between chunks is held and written whole with the next chunk instead of
                    // throwing.
                    int bytesToWrite = _encoder.GetBytes(_charBuffer, 0, charCount, _buffer, 0, charCount == remainingStringSize);
                    _stream.Write(_buffer, 0, bytesToWrite);

                    charIndex += charCount;
                    remainingStringSize -= charCount;
                }
            }
        }

        /// <summary>
        /// The length is written first as an int, then the bytes, as ReadByteArray expects.
        /// </summary>
        public void Write(byte[] value)
        {
            // A null array throws here. A zero-length array writes only the count 0, which
            // ReadByteArray returns as null.
            Write(value.Length);
            _stream.Write(value, 0, value.Length);
        }

        private void WriteToStream(int byteCount)
        {
            // All eight bytes are copied but only byteCount are written, so the stale upper bytes
            // of a shorter value never reach the stream.
            _buffer[0] = _typeReinterpreter._byte1;
            _buffer[1] = _typeReinterpreter._byte2;
            _buffer[2] = _typeReinterpreter._byte3;
            _buffer[3] = _typeReinterpreter._byte4;
            _buffer[4] = _typeReinterpreter._byte5;
            _buffer[5] = _typeReinterpreter._byte6;
            _buffer[6] = _typeReinterpreter._byte7;
            _buffer[7] = _typeReinterpreter._byte8;
            _stream.Write(_buffer, 0, byteCount);
        }
    }
}
