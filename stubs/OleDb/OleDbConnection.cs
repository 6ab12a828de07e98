// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException), handing on to Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    //====================================================================================
    // OleDbConnection: keeps the OLE DB connection string as given; Open parses its
    // Data Source (|DataDirectory| expanded, '\' turned into the OS separator) and opens
    // a SQLite connection on that file. Provider and the other keys are ignored.
    //====================================================================================
    public sealed class OleDbConnection : DbConnection
    {
        private string m_ConnectionString = "";
        internal SqliteConnection Inner;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return m_ConnectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                {
                    throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                }
                // Any string is stored without being parsed, so a malformed one fails only at Open
                // or DataSource. System.Data.OleDb rejects it with ArgumentException when it is
                // assigned.
                m_ConnectionString = value ?? "";
            }
        }

        public override string DataSource
        {
            // This gives the expanded file path and throws when Data Source is absent.
            // System.Data.OleDb gives the setting's value, or an empty string if there is none.
            get { return FilePath(m_ConnectionString); }
        }

        public override string Database
        {
            get { return ""; }
        }

        public override string ServerVersion
        {
            // This gives the SQLite library version even while the connection is closed.
            // System.Data.OleDb throws InvalidOperationException on a closed connection.
            get { return SqliteConnection.SQLiteVersion; }
        }

        public override ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public override void Open()
        {
            if (State != ConnectionState.Closed)
            {
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            }
            if (Inner == null)
            {
                Inner = new SqliteConnection();
            }
            Inner.ConnectionString = "Data Source=" + FilePath(m_ConnectionString) + ";Version=3";
            Inner.Open();
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Close();
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            // This always throws. System.Data.OleDb changes the catalog of an open connection.
            throw new NotSupportedException("ChangeDatabase is not supported.");
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
            }
            // The result is SQLite's transaction object rather than the OleDbTransaction that
            // System.Data.OleDb returns.
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
            base.Dispose(disposing);
        }

        //====================================================================================
        // The file named by Data Source, |DataDirectory| taken from the AppDomain data
        //====================================================================================
        private static string FilePath(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            string path = builder.TryGetValue("Data Source", out value) ? Convert.ToString(value) : "";
            if (path.Trim().Length == 0)
            {
                throw new InvalidOperationException("The connection string has no Data Source.");
            }
            const string tag = "|DataDirectory|";
            if (path.StartsWith(tag, StringComparison.OrdinalIgnoreCase))
            {
                string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                path = folder.TrimEnd('\\', '/') + "\\" + path.Substring(tag.Length).TrimStart('\\', '/');
            }
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
