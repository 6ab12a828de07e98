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
            : this("Job " + jobId, "SELECT ID, Subject, Date, Status, Notes FROM Hist_Job WHERE ID = ?", jobId, connectionString)
        {
        }

        // Lists each field of the row that the query (its one ? takes id) returns.
        protected FRM_HJob(string caption, string select, object id, string connectionString)
        {
            Text = caption;
            DataTable t = new DataTable();
            OleDbDataAdapter da = new OleDbDataAdapter(select, new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add(new OleDbParameter { Value = id });
            da.Fill(t);
            foreach (DataRow dr in t.Rows)
                foreach (DataColumn c in t.Columns)
                    memoEdit1.Text += $"{c.ColumnName}: {dr[c]}\r\n";
            Controls.Add(memoEdit1);
        }
    }
}
