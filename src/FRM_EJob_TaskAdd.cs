namespace RalvaLio
{
    //====================================
    // Adds a task picked from the task list to a job (Event_Task); OK when it was added.
    //====================================
    public class FRM_EJob_TaskAdd : FRM_AddTask
    {
        public FRM_EJob_TaskAdd(long job)
            : base(job, "EJob.db", "Task")
        {
        }
    }
}
