using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================
    // Shows a past job of the equipment (Hist_Job), read through the caller's connection.
    //====================================
    public class FRM_HJob : XtraForm
    {
        internal MemoEdit memoEdit1 = new MemoEdit { Name = "memoEdit1", Dock = DockStyle.Fill };

        public FRM_HJob(string jobId, string connectionString)
        {
            Text = "Job " + jobId;
            DataTable t = new DataTable("Hist_Job");
            OleDbDataAdapter da = new OleDbDataAdapter("SELECT ID, Subject, Date, Status, Notes FROM Hist_Job WHERE ID = ?", new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add("ID", OleDbType.VarWChar).Value = jobId;
            da.Fill(t);
            foreach (DataRow dr in t.Rows)
                foreach (DataColumn c in t.Columns)
                    memoEdit1.Text += $"{c.ColumnName}: {dr[c]}\r\n";
            Controls.Add(memoEdit1);
        }
    }
}
