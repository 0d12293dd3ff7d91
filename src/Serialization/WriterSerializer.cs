/*
 * Implements ISerializer by handing each value to a DataWriter over the stream; the ref arguments
 * are only read, never changed. Collections are written as an int count followed by each element
 * in enumeration order, and ReaderSerializer adds them back in the order it reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZENVAFEN.Core.Serialization
{
    public class WriterSerializer : ISerializer
    {
        private const SerializerMode SERIALIZERMODE = SerializerMode.Write;
        private DataWriter _dataWriter;

        public SerializerMode SerializerMode
        { get
        { return SERIALIZERMODE; }
         }

        public WriterSerializer(Stream stream)
        {
            _dataWriter = new DataWriter(stream);
        }

        /// <summary>
        /// Writes the given version as a ushort and returns it unchanged; the reader instead
        /// returns the stored version.
        /// </summary>
        public ushort SerializeVersion(ushort version)
        {
            Serialize(ref version);
            return version;
        }

        public void Serialize(ref byte value) { _dataWriter.Write(value); }
        public void Serialize(ref sbyte value) { _dataWriter.Write(value); }
        public void Serialize(ref ushort value) { _dataWriter.Write(value); }
        public void Serialize(ref bool value) { _dataWriter.Write(value); }
        public void Serialize(ref uint value) { _dataWriter.Write(value); }
        public void Serialize(ref int value) { _dataWriter.Write(value); }
        public void Serialize(ref float value) { _dataWriter.Write(value); }
        public void Serialize(ref double value) { _dataWriter.Write(value); }
        /// <summary>
        /// A null string is passed on to DataWriter, whose GetByteCount throws on it.
        /// </summary>
        public void Serialize(ref string value) { _dataWriter.Write(value); }

        public void Serialize(ref ICollection<int> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            // The count comes first so ReaderSerializer knows how many elements follow.
            _dataWriter.Write(value.Count);

            foreach (int index in value)
            {
                _dataWriter.Write(index);
            }
        }

        public void Serialize(ref ICollection<string> value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            _dataWriter.Write(value.Count);

            foreach (string str in value)
            {
                _dataWriter.Write(str);
            }
        }
    }
}
