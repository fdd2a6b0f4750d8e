// Stand-in for the host program's library: its database connection, over System.Data.SQLite on
// one SQLite file.
namespace DralaRex.DatabaseManager
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.IO;
    using DralaRex.Utility;

    public class SQLiteDBConnection : IDBConnection
    {
        private readonly SQLiteConnection _connection;

        /// <summary>
        /// Opens the database file; when the file is new and a schema file is given, runs the
        /// schema to create the tables.
        /// </summary>
        public SQLiteDBConnection(string databaseFile, string schemaFile = null)
        {
            bool isNew = !File.Exists(databaseFile);
            this._connection = new SQLiteConnection("Data Source=" + databaseFile);
            this.ConnectionOpen();
            if (isNew && schemaFile != null)
            {
                using (SQLiteCommand command = new SQLiteCommand(File.ReadAllText(schemaFile), this._connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        public ConnectionState State { get; set; }

        public DbDataAdapter GetDbDataAdapter(string tableName)
        {
            try
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("select * from " + tableName, this._connection);
                adapter.InsertCommand = new SQLiteCommandBuilder(adapter).GetInsertCommand();
                return adapter;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool RepeatCheck(string tableName, string columnName, string value)
        {
            using (SQLiteCommand command = new SQLiteCommand("select count(*) from " + tableName + " where " + columnName + " = @value", this._connection))
            {
                command.Parameters.AddWithValue("@value", value);
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        public void ConnectionOpen()
        {
            this._connection.Open();
            this.State = ConnectionState.Open;
        }

        public void ConnectionClose()
        {
            this._connection.Close();
            this.State = ConnectionState.Closed;
        }
    }
}
