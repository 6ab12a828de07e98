using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace RalvaLio
{
    //====================================
    // Adds parts from the stock list to a job task (Event_Task_Stock); OK when a part was added.
    //====================================
    public class FRM_AddParts : XtraForm
    {
        private readonly long m_Task;
        private readonly DataTable m_Stock = new DataTable("Stock");
        internal GridView gridView1 = new GridView { Name = "gridView1" };
        internal SpinEdit spinEdit1 = new SpinEdit { Name = "spinEdit1", Dock = DockStyle.Left, EditValue = 1m };
        internal SimpleButton simpleButton1 = new SimpleButton { Name = "simpleButton1", Text = "Add", Dock = DockStyle.Right };
        private readonly OleDbConnection DbConnection = new OleDbConnection(@"Data Source=|DataDirectory|\EJob.db");

        public FRM_AddParts(long taskId)
        {
            m_Task = taskId;
            Text = "Add Parts";
            new OleDbDataAdapter("SELECT ID, Description, Quantity FROM Stock ORDER BY Description", DbConnection).Fill(m_Stock);
            gridView1.Columns.AddRange(new[] {
                new GridColumn { FieldName = "ID", Caption = "Part", Visible = true },
                new GridColumn { FieldName = "Description", Caption = "Description", Visible = true },
                new GridColumn { FieldName = "Quantity", Caption = "In Stock", Visible = true } });
            GridControl grid = new GridControl { Dock = DockStyle.Fill, DataSource = m_Stock };
            grid.MainView = gridView1;
            Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            bar.Controls.Add(spinEdit1);
            bar.Controls.Add(simpleButton1);
            Controls.Add(grid);
            Controls.Add(bar);
            simpleButton1.Click += simpleButton1_Click;
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow dr = gridView1.GetFocusedDataRow();
                if (dr == null)
                    return;
                OleDbCommand cmd = new OleDbCommand("INSERT INTO Event_Task_Stock (Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (?, ?, ?, 0)", DbConnection);
                cmd.Parameters.Add("Task_ID", OleDbType.BigInt).Value = m_Task;
                cmd.Parameters.Add("Stock_ID", OleDbType.VarWChar).Value = dr["ID"];
                cmd.Parameters.Add("Quantity", OleDbType.Decimal).Value = Convert.ToDecimal(spinEdit1.EditValue);
                DbConnection.Open();
                cmd.ExecuteNonQuery();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred adding the part{Environment.NewLine}Error: {ex.Message}", "Parts Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DbConnection.Close();
            }
        }
    }
}
