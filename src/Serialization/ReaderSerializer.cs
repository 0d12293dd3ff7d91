/*
 * Implements ISerializer by reading each value from a DataReader over the stream and assigning it
 * through the ref argument. Collections are read as an int count followed by that many elements,
 * matching WriterSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZENVAFEN.Core.Serialization
{
    public class ReaderSerializer : ISerializer
    {
        private const SerializerMode SERIALIZERMODE = SerializerMode.Read;
        private DataReader _dataReader;

        public SerializerMode SerializerMode
        { get
        { return SERIALIZERMODE; }
         }

        public ReaderSerializer(Stream stream)
        {
            _dataReader = new DataReader(stream);
        }

        /// <summary>
        /// Ignores the version passed in and returns the one stored in the stream, so callers can
        /// branch on the version of the data being loaded.
        /// </summary>
        public ushort SerializeVersion(ushort version) { return _dataReader.ReadUShort(); }

        public void Serialize(ref byte value) { value = _dataReader.ReadByte(); }
        public void Serialize(ref sbyte value) { value = _dataReader.ReadSByte(); }
        public void Serialize(ref ushort value) { value = _dataReader.ReadUShort(); }
        public void Serialize(ref bool value) { value = _dataReader.ReadBool(); }
        public void Serialize(ref uint value) { value = _dataReader.ReadUInt(); }
        public void Serialize(ref int value) { value = _dataReader.ReadInt(); }
        public void Serialize(ref float value) { value = _dataReader.ReadFloat(); }
        public void Serialize(ref double value) { value = _dataReader.ReadDouble(); }

        public void Serialize(ref string value)
        {
            // A null string is rejected even though it is then overwritten, so callers must pass a
            // non-null placeholder.
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            value = _dataReader.ReadString();
        }

        public void Serialize(ref ICollection<int> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            // Clears and refills the caller's collection rather than creating one, so the
            // collection must be non-null and writable.
            value.Clear();
            int count = _dataReader.ReadInt();

            // With a count of 3 the loop runs for 2, 1 and 0, reading three ints; a zero or
            // negative count reads none.
            while (--count >= 0)
            {
                value.Add(_dataReader.ReadInt());
            }
        }

        public void Serialize(ref ICollection<string> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            value.Clear();
            int count = _dataReader.ReadInt();

            while (--count >= 0)
            {
                value.Add(_dataReader.ReadString());
            }
        }
    }
}
