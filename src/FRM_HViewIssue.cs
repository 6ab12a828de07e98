namespace RalvaLio
{
    //====================================
    // Shows a past issue of the equipment (History_Event), read through the caller's connection.
    //====================================
    public class FRM_HViewIssue : FRM_HJob
    {
        public FRM_HViewIssue(long issueId, string connectionString)
            : base("Issue " + issueId, "SELECT ID, Equipment_ID, Reference, Subject, Type, Status, Creation_Date, Completion_Date, notes FROM History_Event WHERE ID = ?", issueId, connectionString)
        {
        }
    }
}
