/*
 * Sets which standard tasks an event has. The constructor loads every task and the event's
 * existing Event_Task rows into two tables and checks the list items that are already planned. OK
 * compares each item with the tables and runs inserts and deletes directly against EPDI.db. The
 * form closes as OK only when at least one row was affected.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace RalvaLio
{
    //==================================================
    //Sets which tasks of the task list an event has:
    //checked tasks are added, unchecked tasks not yet
    //started are removed. OK only when something changed.
    //==================================================
    public class FRM_EPDI_SetPlanning : DevExpress.XtraEditors.XtraForm
    {
        private readonly long m_Event;
        /// <summary>
        /// Fill opens and closes this connection itself; it is held open only during the OK click.
        /// </summary>
        private readonly OleDbConnection DBConnection = new OleDbConnection("Data Source=|DataDirectory|\\EPDI.db");
        /// <summary>
        /// Rows keep the order the list items were added in, so item index i is row i of this
        /// table.
        /// </summary>
        private readonly DataTable m_Tasks = new DataTable();
        private readonly DataTable m_Planned = new DataTable();
        private CheckedListBox checkedListBox1;
        private Button buttonOK;

        public FRM_EPDI_SetPlanning(long eventId)
        {
            m_Event = eventId;
            Text = "Planning";
            checkedListBox1 = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            buttonOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Button buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { checkedListBox1, buttonOK, buttonCancel });
            CancelButton = buttonCancel;
            buttonOK.Click += buttonOK_Click;
            new OleDbDataAdapter(new OleDbCommand("SELECT ID, Description FROM SYSTEM_Task ORDER BY Description", DBConnection)).Fill(m_Tasks);
            OleDbDataAdapter planned = new OleDbDataAdapter(new OleDbCommand("SELECT ID, Task_ID, Status FROM Event_Task WHERE Event_ID = ?", DBConnection));
            // OleDb binds parameters by position, so only the order of Add calls matters.
            planned.SelectCommand.Parameters.Add(new OleDbParameter("Event_ID", OleDbType.BigInt) { Value = m_Event });
            planned.Fill(m_Planned);
            foreach (DataRow task in m_Tasks.Rows)
            {
                // An item starts checked when any Event_Task row of this event points at its task.
                checkedListBox1.Items.Add(task["Description"].ToString(), m_Planned.Select("Task_ID = " + task["ID"]).Length > 0);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Counts the rows affected by all statements; this decides the dialog result.
            int changes = 0;
            try
            {
                DBConnection.Open();
                for (int i = 0; i < m_Tasks.Rows.Count; i++)
                {
                    DataRow task = m_Tasks.Rows[i];
                    DataRow[] have = m_Planned.Select("Task_ID = " + task["ID"]);
                    // A task that is checked and already planned is left alone. New rows start at
                    // status 1.
                    if (checkedListBox1.GetItemChecked(i) && have.Length == 0)
                    {
                        OleDbCommand insert = new OleDbCommand("INSERT INTO Event_Task (Event_ID, Task_ID, Description, Status) VALUES (?, ?, ?, 1)", DBConnection);
                        insert.Parameters.Add(new OleDbParameter("Event_ID", OleDbType.BigInt) { Value = m_Event });
                        insert.Parameters.Add(new OleDbParameter("Task_ID", OleDbType.BigInt) { Value = task["ID"] });
                        insert.Parameters.Add(new OleDbParameter("Description", OleDbType.VarWChar) { Value = task["Description"] });
                        changes += insert.ExecuteNonQuery();
                    }
                    else if (!checkedListBox1.GetItemChecked(i))
                    {
                        foreach (DataRow row in have)
                        {
                            OleDbCommand delete = new OleDbCommand("DELETE FROM Event_Task WHERE ID = ? AND Status IN (1, 29, 100)", DBConnection);
                            delete.Parameters.Add(new OleDbParameter("ID", OleDbType.BigInt) { Value = row["ID"] });
                            changes += delete.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Statements run before the error are already saved, and their count still decides
                // the result below.
                MessageBox.Show("An error occurred saving the planning\r\nError: " + ex.Message, "Planning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                DBConnection.Close();
            }
            // Setting DialogResult closes the modal form either way. For example, checking one new
            // task gives changes = 1, so the result is OK.
            DialogResult = changes > 0 ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
