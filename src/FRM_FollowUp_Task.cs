/*
 * Lets the user pick a task, and optionally a part and quantity, for the request ID given to the
 * constructor. Both pick lists are filled from the Task and Stock tables when the form is built.
 * Save_Click checks that a task is chosen, then goes through Run on one connection: it inserts a
 * FollowUp_Task row and, only when a part is chosen, a FollowUp_Task_Stock row. It sets
 * DialogResult to OK after those inserts return.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================================================================
    // Adds a task, and optionally a part with its quantity, to a follow-up request in the
    // app's local database; OK once saved.
    //====================================================================================
    public class FRM_FollowUp_Task : XtraForm
    {
        private const string Connection = "Data Source=|DataDirectory|\\EJob.db";
        private readonly string m_RequestID;
        private readonly ComboBoxEdit m_Task = new ComboBoxEdit();
        private readonly ComboBoxEdit m_Stock = new ComboBoxEdit();
        private readonly SpinEdit m_Quantity = new SpinEdit();

        public FRM_FollowUp_Task(string requestID, string taskID)
        {
            m_RequestID = requestID;
            m_Task.Properties.Items.AddRange(List("SELECT ID FROM Task ORDER BY ID"));
            m_Stock.Properties.Items.AddRange(List("SELECT ID FROM Stock ORDER BY ID"));
            // A null or empty taskID leaves the task unselected, so Save_Click asks for one; any
            // other value preselects that ID.
            m_Task.EditValue = string.IsNullOrEmpty(taskID) ? null : taskID;
            SimpleButton save = new SimpleButton { Text = "Save" };
            save.Click += Save_Click;
            DialogLayout.Build(this, "Follow-up Task", null, new object[] { "Task", m_Task, "Part", m_Stock, "Quantity", m_Quantity },
                DialogLayout.Button("Cancel", DialogResult.Cancel), save);
        }

        private static object[] List(string sql)
        {
            DataTable table = new DataTable();
            // Fill opens and closes the connection itself when it is closed, so it is not opened
            // here.
            new OleDbDataAdapter(sql, new OleDbConnection(Connection)).Fill(table);
            object[] items = new object[table.Rows.Count];
            for (int i = 0; i < items.Length; i++)
            {
                // Only the first column is read, as text, so each query must select the ID first.
                items[i] = table.Rows[i][0].ToString();
            }
            return items;
        }

        private void Save_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_Task.Text))
            {
                MessageBox.Show("Please choose the task", "Follow-up Task", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            using (OleDbConnection cn = new OleDbConnection(Connection))
            {
                cn.Open();
                // The three values fill the ? marks in order; Status 8900 and Dirty 1 are fixed in
                // the SQL itself.
                Run(cn, "INSERT INTO FollowUp_Task (Request_ID, Task_ID, Status, LastChange, Dirty) VALUES (?, ?, 8900, ?, 1)", m_RequestID, m_Task.Text, DateTime.Now);
                if (!string.IsNullOrEmpty(m_Stock.Text))
                {
                    // A null quantity is stored as 0, and Quantity_Used always starts at 0.
                    Run(cn, "INSERT INTO FollowUp_Task_Stock (Request_ID, Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (?, ?, ?, ?, 0)", m_RequestID, m_Task.Text, m_Stock.Text, Convert.ToDecimal(m_Quantity.EditValue ?? 0));
                }
            }
            DialogResult = DialogResult.OK;
        }

        private static void Run(OleDbConnection cn, string sql, params object[] values)
        {
            using (OleDbCommand cmd = new OleDbCommand(sql, cn))
            {
                foreach (object value in values)
                {
                    // OleDb binds ? placeholders by position, so the generated names p0, p1, ...
                    // only need to differ, and callers must pass values in SQL order.
                    cmd.Parameters.Add(new OleDbParameter("p" + cmd.Parameters.Count, OleDbType.Variant) { Value = value });
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
