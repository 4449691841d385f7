// Stand-in for System.Data.OleDb (Mono's throws "OleDb is not implemented" and there is no
// Jet/Access provider here): only the members the program calls, handing on to SQLite through
// Mono.Data.Sqlite. The "data source" of the connection string names the SQLite file ('\' read
// as a Windows provider would); '?' parameters are bound by position.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Sql;

        public OleDbConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] kv = part.Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0].Trim().ToLowerInvariant() == "data source")
                    file = kv[1].Trim().Replace('\\', '/');
            }
            Sql = new SqliteConnection("Data Source=" + file);
        }

        public void Open() { Sql.Open(); }
        public void Close() { Sql.Close(); }
    }

    public class OleDbParameterCollection
    {
        internal List<object> Values = new List<object>();

        /// <summary>
        /// The name is dropped and nothing is returned, whereas the library's AddWithValue returns
        /// the OleDbParameter it creates.
        /// </summary>
        public void AddWithValue(string name, object value) { Values.Add(value); }
        public void Clear() { Values.Clear(); }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection;
        public string CommandText;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string text, OleDbConnection connection)
        {
            CommandText = text;
            Connection = connection;
        }

        SqliteCommand Make()
        {
            SqliteCommand c = new SqliteCommand(CommandText, Connection.Sql);
            foreach (object v in Parameters.Values) c.Parameters.Add(new SqliteParameter { Value = v });
            return c;
        }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Make().ExecuteReader()); }
        public int ExecuteNonQuery() { return Make().ExecuteNonQuery(); }
        /// <summary>
        /// Does nothing here, unlike the library's command, which releases its resources.
        /// </summary>
        public void Dispose() { }
    }

    public class OleDbDataReader : IDisposable
    {
        SqliteDataReader r;

        internal OleDbDataReader(SqliteDataReader reader) { r = reader; }

        public bool Read() { return r.Read(); }
        public string GetString(int i) { return r.GetString(i); }
        public byte GetByte(int i) { return r.GetByte(i); }
        public void Close() { r.Close(); }
        public void Dispose() { r.Dispose(); }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand InsertCommand;
        public void Dispose() { }
    }
}
