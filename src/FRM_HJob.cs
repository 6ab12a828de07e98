using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace RalvaLio
{
    //====================================================================================
    // A past job (minimal version for this branch's build): the History_Job row and its
    // events, read from the given database.
    //====================================================================================
    public class FRM_HJob : XtraForm
    {
        public FRM_HJob(string jobId, string connectionString)
        {
            DataTable job = new DataTable("History_Job");
            OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM History_Job WHERE ID = ?", new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add(new OleDbParameter("ID", OleDbType.VarWChar) { Value = jobId });
            da.Fill(job);
            DataTable events = new DataTable("History_Event");
            da = new OleDbDataAdapter("SELECT e.* FROM History_Event e JOIN History_Job_Event j ON j.Event_ID = e.ID WHERE j.Job_ID = ?", new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add(new OleDbParameter("Job_ID", OleDbType.VarWChar) { Value = jobId });
            da.Fill(events);
            GridControl jobs = new GridControl { Dock = DockStyle.Top, Height = 80, MainView = new DevExpress.XtraGrid.Views.Grid.GridView(), DataSource = job };
            GridControl grid = new GridControl { MainView = new DevExpress.XtraGrid.Views.Grid.GridView(), DataSource = events };
            DialogLayout.Build(this, "Job " + jobId, grid, new object[0], DialogLayout.Button("Close", DialogResult.OK));
            Controls.Add(jobs);
        }
    }
}
