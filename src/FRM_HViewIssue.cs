using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================
    // Shows a past issue of the equipment (Hist_Issue), read through the caller's connection.
    //====================================
    public class FRM_HViewIssue : XtraForm
    {
        internal MemoEdit memoEdit1 = new MemoEdit { Name = "memoEdit1", Dock = DockStyle.Fill };

        public FRM_HViewIssue(long issueId, string connectionString)
        {
            Text = "Issue " + issueId;
            DataTable t = new DataTable("Hist_Issue");
            OleDbDataAdapter da = new OleDbDataAdapter("SELECT ID, Description, Date, Notes FROM Hist_Issue WHERE ID = ?", new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add("ID", OleDbType.BigInt).Value = issueId;
            da.Fill(t);
            foreach (DataRow dr in t.Rows)
                foreach (DataColumn c in t.Columns)
                    memoEdit1.Text += $"{c.ColumnName}: {dr[c]}\r\n";
            Controls.Add(memoEdit1);
        }
    }
}
