// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException), handing on to Mono.Data.Sqlite.
using System.Data.Common;

namespace System.Data.OleDb
{
    //====================================================================================
    // OleDbDataAdapter: DbDataAdapter does Fill/Update (TableMappings, SourceColumn,
    // SourceVersion, opening and closing the connection); this only types the commands.
    //====================================================================================
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        /// <summary>
        /// Unlike System.Data.OleDb, this adapter has no RowUpdating or RowUpdated event and no
        /// constructor that takes a connection string.
        /// </summary>
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public new OleDbCommand SelectCommand
        {
            get { return (OleDbCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return (OleDbCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return (OleDbCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }
}
