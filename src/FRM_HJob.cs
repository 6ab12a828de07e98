using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================
    // Shows a past job of the equipment (History_Job), read through the caller's connection.
    //====================================
    public class FRM_HJob : XtraForm
    {
        internal MemoEdit memoEdit1 = new MemoEdit { Name = "memoEdit1" };

        public FRM_HJob(string jobId, string connectionString)
            : this("Job " + jobId, "SELECT ID, Equipment_ID, Reference, Customer, Contact, Location, Start, \"End\", Status FROM History_Job WHERE ID = ?", jobId, connectionString)
        {
        }

        // Lists each field of the row that the query (its one ? takes id) returns, over a Close button.
        protected FRM_HJob(string caption, string select, object id, string connectionString)
        {
            DataTable t = new DataTable();
            OleDbDataAdapter da = new OleDbDataAdapter(select, new OleDbConnection(connectionString));
            da.SelectCommand.Parameters.Add(new OleDbParameter { Value = id });
            da.Fill(t);
            foreach (DataRow dr in t.Rows)
                foreach (DataColumn c in t.Columns)
                    memoEdit1.Text += $"{c.ColumnName}: {dr[c]}\r\n";
            SimpleButton close = DialogLayout.Button("Close", DialogResult.Cancel);
            DialogLayout.Build(this, caption, memoEdit1, new object[0], close);
            CancelButton = close;
        }
    }
}
