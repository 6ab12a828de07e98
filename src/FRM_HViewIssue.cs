using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace RalvaLio
{
    //====================================================================================
    // A past issue (minimal version for this branch's build): the History_Event row and its
    // tasks, read from the given database.
    //====================================================================================
    public class FRM_HViewIssue : XtraForm
    {
        public FRM_HViewIssue(long issueId, string connectionString)
        {
            DataTable issue = Read("SELECT * FROM History_Event WHERE ID = ?", issueId, connectionString);
            DataTable tasks = Read("SELECT * FROM History_Event_Task WHERE ID = ?", issueId, connectionString);
            GridControl head = new GridControl { Dock = DockStyle.Top, Height = 80, MainView = new DevExpress.XtraGrid.Views.Grid.GridView(), DataSource = issue };
            GridControl grid = new GridControl { MainView = new DevExpress.XtraGrid.Views.Grid.GridView(), DataSource = tasks };
            DialogLayout.Build(this, "Issue " + issueId, grid, new object[0], DialogLayout.Button("Close", DialogResult.OK));
            Controls.Add(head);
        }

        private static DataTable Read(string sql, long id, string connectionString)
        {
            DataTable table = new DataTable();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add(new OleDbParameter("ID", OleDbType.BigInt) { Value = id });
            da.Fill(table);
            return table;
        }
    }
}
