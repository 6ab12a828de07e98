/*
 * The PickDialog base runs the stock query and, for each chosen part, executes its insert with the
 * values built here. The spin editor supplies the quantity, and Quantity_Used always starts at 0.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================
    // Adds parts from the stock list to a job task (Event_Task_Stock); OK when a part was added.
    //====================================
    public class FRM_AddParts : PickDialog
    {
        private readonly long m_Task;
        /// <summary>
        /// The quantity is read when each part is inserted, so changing it between picks gives
        /// different quantities.
        /// </summary>
        internal SpinEdit spinEdit1 = new SpinEdit { Name = "spinEdit1", Dock = DockStyle.Left, EditValue = 1m };

        public FRM_AddParts(long taskId)
            : base("Add Parts", "EJob.db", "SELECT ID, Description, Quantity FROM Stock ORDER BY Description",
                   "INSERT INTO Event_Task_Stock (Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (?, ?, ?, 0)", "part",
                   "ID", "Part", "Description", "Description", "Quantity", "In Stock")
        {
            m_Task = taskId;
            bar.Controls.Add(spinEdit1);
        }

        protected override object[] Values(DataRow dr)
        {
            // The order must match the insert's three ? placeholders: Task_ID, Stock_ID, Quantity.
            return new object[] { m_Task, dr["ID"], Convert.ToDecimal(spinEdit1.EditValue) };
        }
    }
}
