/*
 * Opens an OLE DB connection to the given data source in the constructor and keeps it open for
 * every query until Dispose.
 */
using ZENVAFEN.Core.Interfaces;
using System.Data;
using System.Data.OleDb;

namespace ZENVAFEN.Core
{
    public class OleDbDatabase : IDatabase
    {
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source='{0}'";
        private OleDbConnection _database;

        public OleDbDatabase(string dataSource)
        {
            _database = new OleDbConnection(string.Format(CONNECTION_STRING, dataSource));
            _database.Open();
        }

        public IDataReader ExecuteReader(string sql, params object[] sqlParameters)
        {
            using (OleDbCommand sqlCommand = new OleDbCommand(sql, _database))
            {
                foreach (object sqlParameter in sqlParameters)
                {
                    // OLE DB binds these parameters by position, so the values must follow the
                    // order of the ? placeholders in sql; their names are not used for matching.
                    sqlCommand.Parameters.Add(new OleDbParameter(string.Empty, sqlParameter));
                }

                return sqlCommand.ExecuteReader();
            }
        }

        public void Dispose()
        {
            _database.Dispose();
        }
    }
}
