// Stand-in for System.Data.OleDb and the Access engine, which Mono lacks: the "Access" database
// is a SQLite file (through Mono.Data.Sqlite) holding its password in table DatabasePassword (Password).
// Only the members that Password_Manager calls.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public string ConnectionString { get; set; }

        public void Open()
        {
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in ConnectionString.Split(';'))
            {
                int equals = part.IndexOf('=');
                if (equals > 0)
                    keys[part.Substring(0, equals).Trim()] = part.Substring(equals + 1).Trim();
            }
            string password;
            keys.TryGetValue("Jet OLEDB:Database Password", out password);

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = keys["Data Source"];
            builder.FailIfMissing = true;
            Sqlite = new SqliteConnection(builder.ConnectionString);
            Sqlite.Open();

            using (SqliteCommand check = new SqliteCommand("SELECT COUNT(*) FROM DatabasePassword WHERE Password = @Password", Sqlite))
            {
                check.Parameters.AddWithValue("@Password", password ?? "");
                // A wrong password throws InvalidOperationException here, whereas real Access
                // reports it as an OleDbException.
                if (Convert.ToInt64(check.ExecuteScalar()) == 0)
                {
                    Dispose();
                    throw new InvalidOperationException("Not a valid password.");
                }
            }
        }

        public void Dispose()
        {
            if (Sqlite != null)
                Sqlite.Dispose();
            Sqlite = null;
        }
    }

    public class OleDbParameter
    {
        internal string Name;
        internal object Value;

        public OleDbParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class OleDbCommand : IDisposable
    {
        private string sql;
        private OleDbConnection conn;

        public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();

        public OleDbCommand(string sql, OleDbConnection conn)
        {
            this.sql = sql;
            this.conn = conn;
        }

        //runs the SQL with the parameters bound by name, returning the count of rows changed
        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn.Sqlite))
            {
                // Parameters bind by name here, while the real OleDbCommand binds them by
                // position.
                foreach (OleDbParameter para in Parameters)
                    cmd.Parameters.AddWithValue(para.Name, para.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }
    }
}
