// Stands in for the Windows-only Jet OLE DB provider: the command runs its SQL on SQLite through
// Microsoft.Data.Sqlite, binding each ? placeholder by position as OleDb does.
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbCommand : IDisposable
    {
        private const string PARAMETER_NAME_FORMAT = "@p{0}";
        private string _commandText;
        private OleDbConnection _connection;

        public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
        }

        /// <summary>
        /// Microsoft.Data.Sqlite refuses parameters without a name, so each ? outside a quoted
        /// literal becomes a named parameter bound to the value added in the same position.
        /// </summary>
        public IDataReader ExecuteReader()
        {
            SqliteCommand sqliteCommand = _connection.Connection.CreateCommand();
            StringBuilder sql = new StringBuilder();
            bool inLiteral = false;
            int placeholderIndex = 0;

            foreach (char c in _commandText)
            {
                inLiteral ^= c == '\'';

                if (c == '?' && !inLiteral)
                {
                    sql.AppendFormat(PARAMETER_NAME_FORMAT, placeholderIndex++);
                }
                else
                {
                    sql.Append(c);
                }
            }

            for (int i = 0; i < Parameters.Count; ++i)
            {
                sqliteCommand.Parameters.AddWithValue(string.Format(PARAMETER_NAME_FORMAT, i), Parameters[i].Value);
            }

            sqliteCommand.CommandText = sql.ToString();
            return sqliteCommand.ExecuteReader();
        }

        /// <summary>
        /// Leaves the reader from ExecuteReader open: disposing a SqliteCommand would close it, and
        /// the connection releases the command when it closes.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
