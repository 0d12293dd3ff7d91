/*
 * Round-trips a Settings record through one FileStreamProvider, writing it and then reading it
 * into a fresh instance with the same Serialize method, and then fills and queries a Planets table
 * through OleDbDatabase. The provider is reused: its mode and access are switched between the two
 * reads of Stream, and each stream is disposed before the next one is opened. The database part
 * needs the file to exist and be empty when the database is opened.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using ZENVAFEN.Core.Serialization;

namespace ZENVAFEN.Core.Example
{
    /// <summary>
    /// Writes and reads back a serialized object and a small database in the folder given as the
    /// only argument, printing what it reads.
    /// </summary>
    public static class Program
    {
        private const string USAGE = "Usage: dotnet run --project example -- <folder>";
        private const string OBJECT_FILE_NAME = "settings.bin";
        private const string DATABASE_FILE_NAME = "planets.db";

        /// <summary>
        /// Serialize drives both directions, so the order of its calls is the file layout, and a
        /// file can only be read back with the fields in the order they were written.
        /// </summary>
        private class Settings : ISerializableObject
        {
            private const ushort VERSION = 1;
            public ushort Version;
            /// <summary>
            /// Name and Tags start non-null because SerializationTests expects ReaderSerializer to
            /// throw ArgumentNullException for a null string or collection.
            /// </summary>
            public string Name = string.Empty;
            public int Width;
            public double Scale;
            public ICollection<string> Tags = new List<string>();

            public void Serialize(ISerializer serializer)
            {
                Version = serializer.SerializeVersion(VERSION);
                serializer.Serialize(ref Name);
                serializer.Serialize(ref Width);
                serializer.Serialize(ref Scale);
                serializer.Serialize(ref Tags);
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Logger.LogErrorWaitForInputAndExit(USAGE);
            }

            FileStreamProvider provider = new FileStreamProvider
            {
                FileName = Path.Combine(args[0], OBJECT_FILE_NAME),
                FileMode = FileMode.Create,
                FileAccess = FileAccess.Write
            };
            Settings written = new Settings { Name = "Main window", Width = 1280, Scale = 1.25, Tags = new List<string> { "dark", "compact" } };

            using (Stream stream = provider.Stream)
            {
                written.Serialize(new WriterSerializer(stream));
            }

            // The using above has closed the written file, so the same name can be reopened for
            // reading.
            provider.FileMode = FileMode.Open;
            provider.FileAccess = FileAccess.Read;
            Settings read = new Settings();

            using (Stream stream = provider.Stream)
            {
                read.Serialize(new ReaderSerializer(stream));
            }

            Logger.LogLine(string.Format("Read back version {0}: {1}, width {2}, scale {3}, tags {4}", read.Version, read.Name, read.Width, read.Scale, string.Join(", ", read.Tags)));

            // An empty file is an empty database.
            string databaseFileName = Path.Combine(args[0], DATABASE_FILE_NAME);
            // Creating truncates any earlier file, so CREATE TABLE below does not meet a table
            // left from a previous run; OleDbDatabaseTests expects a missing file to throw.
            File.Create(databaseFileName).Dispose();
            string[] names = { "Mercury", "Venus", "Earth", "Mars", "Jupiter" };
            // Paired with names by index; the loop runs over names.Length, so both arrays must be
            // the same length.
            int[] moons = { 0, 0, 1, 2, 95 };

            using (OleDbDatabase database = new OleDbDatabase(databaseFileName))
            {
                database.ExecuteReader("CREATE TABLE Planets (Name TEXT, Moons INTEGER)").Dispose();

                for (int i = 0; i < names.Length; ++i)
                {
                    database.ExecuteReader("INSERT INTO Planets (Name, Moons) VALUES (?, ?)", names[i], moons[i]).Dispose();
                }

                // With 0 bound to the placeholder, Mercury and Venus drop out and the rows come
                // back as Earth 1, Mars 2, Jupiter 95.
                using (IDataReader reader = database.ExecuteReader("SELECT Name, Moons FROM Planets WHERE Moons > ? ORDER BY Moons", 0))
                {
                    while (reader.Read())
                    {
                        Logger.LogLine(string.Format("{0}, moons: {1}", reader.GetString(0), reader.GetInt32(1)));
                    }
                }
            }
        }
    }
}
