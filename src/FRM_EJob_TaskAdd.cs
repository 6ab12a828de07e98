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
    // Adds a task picked from the task list to a job (Event_Task); OK when it was added.
    //====================================
    public class FRM_EJob_TaskAdd : XtraForm
    {
        private readonly long m_Job;
        private readonly DataTable m_Tasks = new DataTable("Task");
        internal GridView gridView1 = new GridView { Name = "gridView1" };
        internal SimpleButton simpleButton1 = new SimpleButton { Name = "simpleButton1", Text = "Add", Dock = DockStyle.Bottom };
        private readonly OleDbConnection DbConnection = new OleDbConnection(@"Data Source=|DataDirectory|\EJob.db");

        public FRM_EJob_TaskAdd(long job)
        {
            m_Job = job;
            Text = "Add Task";
            new OleDbDataAdapter("SELECT ID, Description FROM Task ORDER BY Description", DbConnection).Fill(m_Tasks);
            gridView1.Columns.Add(new GridColumn { FieldName = "Description", Caption = "Task", Visible = true });
            GridControl grid = new GridControl { Dock = DockStyle.Fill, DataSource = m_Tasks };
            grid.MainView = gridView1;
            Controls.Add(grid);
            Controls.Add(simpleButton1);
            simpleButton1.Click += simpleButton1_Click;
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow dr = gridView1.GetFocusedDataRow();
                if (dr == null)
                    return;
                OleDbCommand cmd = new OleDbCommand("INSERT INTO Event_Task (Event_ID, Task_ID, Description, Status) VALUES (?, ?, ?, 1)", DbConnection);
                cmd.Parameters.Add("Event_ID", OleDbType.BigInt).Value = m_Job;
                cmd.Parameters.Add("Task_ID", OleDbType.BigInt).Value = dr["ID"];
                cmd.Parameters.Add("Description", OleDbType.VarWChar).Value = dr["Description"];
                DbConnection.Open();
                cmd.ExecuteNonQuery();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred adding the task{Environment.NewLine}Error: {ex.Message}", "Task Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DbConnection.Close();
            }
        }
    }
}
