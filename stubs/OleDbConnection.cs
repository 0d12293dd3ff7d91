// Stands in for the Windows-only Jet OLE DB provider: the connection opens the SQLite file that
// the connection string's Data Source names, through Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private const string DATA_SOURCE_KEY = "Data Source";

        internal SqliteConnection Connection { get; }

        /// <summary>
        /// The file is opened read-write and never created, so a missing file fails in Open.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder oleDbBuilder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            SqliteConnectionStringBuilder sqliteBuilder = new SqliteConnectionStringBuilder
            {
                DataSource = (string)oleDbBuilder[DATA_SOURCE_KEY],
                Mode = SqliteOpenMode.ReadWrite
            };

            Connection = new SqliteConnection(sqliteBuilder.ToString());
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
