using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace RalvaLio
{
    //==================================================
    //Adds a task picked from the task list to an event.
    //OK only when the task was saved.
    //==================================================
    public class FRM_AddTask : DevExpress.XtraEditors.XtraForm
    {
        private readonly long m_Event;
        private readonly OleDbConnection DBConnection = new OleDbConnection("Data Source=|DataDirectory|\\EPDI.db");
        private readonly DataTable m_Tasks = new DataTable();
        private ListBox listBox1;
        private Button buttonOK;

        public FRM_AddTask(long eventId)
        {
            m_Event = eventId;
            Text = "Add Task";
            listBox1 = new ListBox { Dock = DockStyle.Fill };
            buttonOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Button buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { listBox1, buttonOK, buttonCancel });
            CancelButton = buttonCancel;
            buttonOK.Click += buttonOK_Click;
            new OleDbDataAdapter(new OleDbCommand("SELECT ID, Description FROM SYSTEM_Task ORDER BY Description", DBConnection)).Fill(m_Tasks);
            listBox1.DataSource = m_Tasks;
            listBox1.DisplayMember = "Description";
            listBox1.ValueMember = "ID";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBox1.SelectedIndex < 0)
                {
                    return;
                }
                DataRow task = m_Tasks.Rows[listBox1.SelectedIndex];
                OleDbCommand insert = new OleDbCommand("INSERT INTO Event_Task (Event_ID, Task_ID, Description, Status) VALUES (?, ?, ?, 1)", DBConnection);
                insert.Parameters.Add(new OleDbParameter("Event_ID", OleDbType.BigInt) { Value = m_Event });
                insert.Parameters.Add(new OleDbParameter("Task_ID", OleDbType.BigInt) { Value = task["ID"] });
                insert.Parameters.Add(new OleDbParameter("Description", OleDbType.VarWChar) { Value = task["Description"] });
                DBConnection.Open();
                insert.ExecuteNonQuery();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred adding task\r\nError: " + ex.Message, "Tasks", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DBConnection.Close();
            }
        }
    }
}
