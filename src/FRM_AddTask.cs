using System.Data;

namespace RalvaLio
{
    //==================================================
    //Adds a task picked from the task list to an event.
    //OK only when the task was saved.
    //==================================================
    public class FRM_AddTask : PickDialog
    {
        private readonly long m_Event;

        public FRM_AddTask(long eventId)
            : this(eventId, "EPDI.db", "SYSTEM_Task")
        {
        }

        protected FRM_AddTask(long eventId, string database, string tasks)
            : base("Add Task", database, $"SELECT ID, Description FROM {tasks} ORDER BY Description",
                   "INSERT INTO Event_Task (Event_ID, Task_ID, Description, Status) VALUES (?, ?, ?, 1)", "task", "Description", "Task")
        {
            m_Event = eventId;
        }

        protected override object[] Values(DataRow dr)
        {
            return new object[] { m_Event, dr["ID"], dr["Description"] };
        }
    }
}
