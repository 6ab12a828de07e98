namespace RalvaLio
{
    //====================================
    // Shows a past issue of the equipment (Hist_Issue), read through the caller's connection.
    //====================================
    public class FRM_HViewIssue : FRM_HJob
    {
        public FRM_HViewIssue(long issueId, string connectionString)
            : base("Issue " + issueId, "SELECT ID, Description, Date, Notes FROM Hist_Issue WHERE ID = ?", issueId, connectionString)
        {
        }
    }
}
