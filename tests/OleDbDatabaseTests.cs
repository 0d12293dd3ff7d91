/*
 * Runs a CREATE, four INSERTs and a two-parameter SELECT against a temporary file, and checks that
 * a missing file fails without being created.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Xunit;

namespace ZENVAFEN.Core.Tests
{
    public class OleDbDatabaseTests
    {
        [Fact]
        public void ExecuteReaderBindsQuestionMarksInOrder()
        {
            // An empty file is an empty SQLite database.
            string fileName = Path.GetTempFileName();
            List<string> rows = new List<string>();

            using (OleDbDatabase database = new OleDbDatabase(fileName))
            {
                database.ExecuteReader("CREATE TABLE Fruit (Name TEXT, Amount INTEGER)").Dispose();
                database.ExecuteReader("INSERT INTO Fruit (Name, Amount) VALUES (?, ?)", "apple", 3).Dispose();
                database.ExecuteReader("INSERT INTO Fruit (Name, Amount) VALUES (?, ?)", "pear", 5).Dispose();
                database.ExecuteReader("INSERT INTO Fruit (Name, Amount) VALUES (?, ?)", "plum", 7).Dispose();
                database.ExecuteReader("INSERT INTO Fruit (Name, Amount) VALUES (?, ?)", "fig", 9).Dispose();

                // 3 binds to the first ? and drops apple=3, and "plum" binds to the second and
                // drops plum=7, which leaves pear and fig in Amount order.
                using (IDataReader reader = database.ExecuteReader("SELECT Name, Amount FROM Fruit WHERE Amount > ? AND Name <> ? ORDER BY Amount", 3, "plum"))
                {
                    while (reader.Read())
                    {
                        rows.Add(reader.GetString(0) + "=" + reader.GetInt32(1));
                    }
                }
            }

            Assert.Equal(new[] { "pear=5", "fig=9" }, rows);
            File.Delete(fileName);
        }

        [Fact]
        public void MissingFileThrowsInTheConstructor()
        {
            // Unlike GetTempFileName, GetRandomFileName only makes a name, so no file exists at
            // this path.
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.ThrowsAny<DbException>(() => new OleDbDatabase(fileName));
            // Opening the database must not create the file as a side effect.
            Assert.False(File.Exists(fileName));
        }
    }
}
