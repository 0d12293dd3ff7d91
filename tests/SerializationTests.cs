/*
 * Round-trips values through WriterSerializer and ReaderSerializer, and through DataWriter and
 * DataReader directly. Each test writes into a stream, rewinds or reopens it, and reads the values
 * back in the same order. If any value takes the wrong number of bytes, a later value in the
 * stream comes back wrong. Ints written after strings and byte arrays check that the reader stops
 * exactly where each value ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using ZENVAFEN.Core.Serialization;

namespace ZENVAFEN.Core.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// One method both writes the fields and fills them in, so the order of its calls is the
        /// stream layout.
        /// </summary>
        private class Sample : ISerializableObject
        {
            public ushort Version = 1;
            public byte Byte;
            public sbyte SByte;
            public ushort UShort;
            public bool Bool;
            public uint UInt;
            public int Int;
            public float Float;
            public double Double;
            public string Name = string.Empty;
            public ICollection<int> Numbers = new List<int>();
            public ICollection<string> Words = new List<string>();

            public void Serialize(ISerializer serializer)
            {
                // When writing, the current Version is stored; when reading, the stored value
                // comes back, which is why read.Version ends as 7 rather than its initial 1.
                Version = serializer.SerializeVersion(Version);
                serializer.Serialize(ref Byte);
                serializer.Serialize(ref SByte);
                serializer.Serialize(ref UShort);
                serializer.Serialize(ref Bool);
                serializer.Serialize(ref UInt);
                serializer.Serialize(ref Int);
                serializer.Serialize(ref Float);
                serializer.Serialize(ref Double);
                serializer.Serialize(ref Name);
                serializer.Serialize(ref Numbers);
                serializer.Serialize(ref Words);
            }
        }

        [Fact]
        public void SerializableObjectReadsBackThroughFileStreamProvider()
        {
            FileStreamProvider provider = new FileStreamProvider
            {
                FileName = Path.GetTempFileName(),
                FileMode = FileMode.Create,
                FileAccess = FileAccess.Write
            };
            // The values fall outside the signed or narrower types: 200 is above sbyte.MaxValue,
            // 60000 above short.MaxValue, and 4000000000 above int.MaxValue. The name mixes two-,
            // three- and four-byte UTF-8 characters, and Words includes an empty string.
            Sample written = new Sample
            {
                Version = 7, Byte = 200, SByte = -100, UShort = 60000, Bool = true, UInt = 4000000000,
                Int = -123456, Float = 1.5f, Double = Math.PI, Name = "Grüße, 世界 😀",
                Numbers = new List<int> { 1, -2, int.MaxValue }, Words = new List<string> { "one", "", "zwölf" }
            };

            using (Stream stream = provider.Stream)
            {
                written.Serialize(new WriterSerializer(stream));
            }

            // The writing stream was closed by the using above, so the same file name is reopened
            // for reading.
            provider.FileMode = FileMode.Open;
            provider.FileAccess = FileAccess.Read;
            // A fresh Sample still holds Version 1 and empty collections, so every asserted value
            // must come from the file.
            Sample read = new Sample();

            using (Stream stream = provider.Stream)
            {
                read.Serialize(new ReaderSerializer(stream));
            }

            Assert.Equal(7, read.Version);
            Assert.Equal(written.Byte, read.Byte);
            Assert.Equal(written.SByte, read.SByte);
            Assert.Equal(written.UShort, read.UShort);
            Assert.True(read.Bool);
            Assert.Equal(written.UInt, read.UInt);
            Assert.Equal(written.Int, read.Int);
            Assert.Equal(written.Float, read.Float);
            Assert.Equal(written.Double, read.Double);
            Assert.Equal(written.Name, read.Name);
            Assert.Equal(written.Numbers, read.Numbers);
            Assert.Equal(written.Words, read.Words);
            File.Delete(provider.FileName);
        }

        [Fact]
        public void ReaderSerializerRejectsNullPlaceholders()
        {
            ReaderSerializer serializer = new ReaderSerializer(new MemoryStream(new byte[8]));
            // The test expects the reader to refuse a null ref for a string and for both
            // collection types rather than allocate one.
            string text = null;
            ICollection<int> numbers = null;
            ICollection<string> words = null;

            Assert.Throws<ArgumentNullException>(() => serializer.Serialize(ref text));
            Assert.Throws<ArgumentNullException>(() => serializer.Serialize(ref numbers));
            Assert.Throws<ArgumentNullException>(() => serializer.Serialize(ref words));
        }

        [Fact]
        public void DataReaderReadsWhatDataWriterWrites()
        {
            // Mixed widths and surrogate pairs put split characters on the writer's 682-char
            // chunk edges and on the reader's 4096-byte chunk edges; the first character of four
            // bytes ends in the second reader chunk, which then decodes to 4097 chars.
            StringBuilder longText = new StringBuilder(new string('a', 4093) + "😀" + new string('b', 4095));

            // Each repeat takes 1, 2, 3 and 4 UTF-8 bytes (10 bytes and 5 UTF-16 chars). The
            // 10-byte cycle does not divide 4096, so later chunk edges also fall inside multi-byte
            // characters.
            for (int i = 0; i < 3000; ++i)
            {
                longText.Append("aé€😀");
            }

            MemoryStream stream = new MemoryStream();
            DataWriter writer = new DataWriter(stream);
            writer.Write((short)-12345);
            writer.Write(long.MinValue);
            writer.Write(ulong.MaxValue);
            writer.Write(longText.ToString());
            // Reading 42 back after the string shows that ReadString consumed exactly the string's
            // bytes.
            writer.Write(42);

            // Rewinds the stream the writer left at its end so the reader starts at the first
            // value.
            stream.Position = 0;
            DataReader reader = new DataReader(stream);
            Assert.Equal(-12345, reader.ReadShort());
            Assert.Equal(long.MinValue, reader.ReadLong());
            Assert.Equal(ulong.MaxValue, reader.ReadULong());
            Assert.Equal(longText.ToString(), reader.ReadString());
            Assert.Equal(42, reader.ReadInt());
        }

        [Fact]
        public void ByteArrayReadsBackBetweenOtherValues()
        {
            MemoryStream stream = new MemoryStream();
            DataWriter writer = new DataWriter(stream);
            writer.Write(new byte[] { 1, 2, 3, 255 });
            writer.Write(42);
            // A zero-length array between two ints; the test expects it to come back as null and
            // 43 to still read correctly after it.
            writer.Write(new byte[0]);
            writer.Write(43);

            stream.Position = 0;
            DataReader reader = new DataReader(stream);
            Assert.Equal(new byte[] { 1, 2, 3, 255 }, reader.ReadByteArray());
            Assert.Equal(42, reader.ReadInt());
            Assert.Null(reader.ReadByteArray());
            Assert.Equal(43, reader.ReadInt());
        }
    }
}
