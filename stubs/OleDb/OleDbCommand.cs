// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException), handing on to Mono.Data.Sqlite.
using System.Data.Common;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    //====================================================================================
    // OleDbCommand: runs its text on the connection's SQLite file. Each '?' outside string
    // literals, quoted names and comments becomes @p0, @p1 ... bound in order to the
    // Parameters collection, as OLE DB binds them by position; each statement of a batch
    // binds them from the first again.
    //====================================================================================
    public sealed class OleDbCommand : DbCommand
    {
        private string m_CommandText = "";
        private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            DesignTimeVisible = true;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText) : this()
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText)
        {
            Connection = connection;
        }

        public override string CommandText
        {
            get { return m_CommandText; }
            set { m_CommandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return m_Parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_Parameters; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>
        /// Cancel does nothing in this stub, whereas OleDbCommand asks the provider to stop a
        /// running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Prepare does nothing here, whereas OleDbCommand has the provider prepare the command.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
            {
                return command.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = Build())
            {
                return command.ExecuteScalar();
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Build().ExecuteReader(behavior);
        }

        //====================================================================================
        // The SQLite command: '?' rewritten to @pN, values bound by position
        //====================================================================================
        private SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command requires an open and available Connection.");
            }
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandTimeout = CommandTimeout;
            command.Transaction = DbTransaction as SqliteTransaction;
            StringBuilder sql = new StringBuilder();
            string text = m_CommandText;
            char close = '\0';
            int n = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';
                if (close == '\n' || close == '*')
                {
                    // inside a -- or /* */ comment
                    if (c == close && (close == '\n' || next == '/'))
                    {
                        close = '\0';
                    }
                }
                else if (close != '\0')
                {
                    if (c == close)
                    {
                        close = '\0';
                    }
                }
                else if (c == '\'' || c == '"' || c == '`' || c == '[')
                {
                    close = c == '[' ? ']' : c;
                }
                else if ((c == '-' && next == '-') || (c == '/' && next == '*'))
                {
                    close = c == '-' ? '\n' : '*';
                }
                else if (c == ';')
                {
                    n = 0;
                }
                else if (c == '?')
                {
                    if (n >= m_Parameters.Count)
                    {
                        command.Dispose();
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    }
                    if (n == command.Parameters.Count)
                    {
                        command.Parameters.Add(new SqliteParameter("@p" + n) { Value = Bind(m_Parameters[n].Value) });
                    }
                    sql.Append("@p" + n++);
                    continue;
                }
                sql.Append(c);
            }
            command.CommandText = sql.ToString();
            return command;
        }

        /// <summary>
        /// In this stub a Boolean reaches SQLite as 1 or 0 and a Guid as its text, whereas
        /// OleDbCommand passes these to the provider as typed values.
        /// </summary>
        private static object Bind(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is Guid)
            {
                return value.ToString();
            }
            return value;
        }
    }
}
