/*
 * Checks the machine card opened from the self-service wizard's search results. It covers what the
 * card shows for a machine, the history it copies into the local EJob.db, how reopening treats
 * changed and dirty rows, and what it shows with the server down. OnCard runs the wizard through
 * FRM_SelfServiceJobTests.InWizard, searches the serial, focuses the first result and runs the
 * optional before step. It then sets up the card steps and calls the wizard's link handler. A
 * failure inside the steps is held until the wizard has closed, then rethrown. Local reads the
 * local database directly so the tests can check what the card stored.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The machine card: EJob, Self Service Job, machine RV1001's card link.
    //====================================================================================
    [Collection("Server")]
    public class FRM_MachineCardTests
    {
        /// <summary>
        /// Kept so the offline test can stop the shared server and start it again.
        /// </summary>
        private readonly ServerFixture m_Server;

        public FRM_MachineCardTests(ServerFixture server)
        {
            m_Server = server;
        }

        // Opens the machine's card from the wizard (before: run on the wizard first) and runs the steps on it.
        private static void OnCard(Action<FRM_MachineCard> steps, Action before = null, string serial = "RV1001")
        {
            // Exceptions from the steps are caught and held, so the card is still closed and the
            // wizard still finishes before the failure surfaces.
            Exception error = null;
            FRM_SelfServiceJobTests.InWizard(f =>
            {
                FRM_SelfServiceJobTests.Search(f, serial);
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                // before runs once the machine row is focused but before the card opens, so its
                // data changes or server stop are in place when the card loads.
                before?.Invoke();
                UI.WhenShown<FRM_MachineCard>(card =>
                {
                    try { steps(card); }
                    catch (Exception ex) { error = ex; }
                    finally { if (card.Visible) card.Close(); }
                });
                UI.Call(f, "repositoryItemHyperLinkEdit1_OpenLink", null, new OpenLinkEventArgs(serial));
            });
            if (error != null)
            {
                // ExceptionDispatchInfo rethrows the original exception with its stack trace, so
                // the report points inside the steps.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private static string Local(string sql)
        {
            // Each query gets a fresh connection to EJob.db in the app's DataDirectory. The scalar
            // is returned as text, so counts and group_concat lists compare as strings.
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db")))
            {
                connection.Open();
                return Convert.ToString(new Mono.Data.Sqlite.SqliteCommand(sql, connection).ExecuteScalar());
            }
        }

        [Fact]
        public void TheCardShowsTheMachineAndItsHistoryMergedIntoEJob()
        {
            string[] details = null;
            int open = -1, closed = -1, jobs = -1;
            string stored = null, other = null;
            UI.Run(() =>
            {
                // RV1002's card brings its own closed event and none of RV1001's tasks or job links.
                OnCard(card => other = UI.Field<GridView>(card, "gridView8").GetRowCellValue(0, "ID") + "/" + UI.Field<GridView>(card, "gridView6").RowCount
                    + "/" + Local("SELECT COUNT(*) FROM History_Event_Task") + Local("SELECT COUNT(*) FROM History_Job_Event"),
                    () => UI.Sql("EJob.db", "DELETE FROM History_Event_Task; DELETE FROM History_Job_Event"), "RV1002");
                OnCard(card =>
                {
                    details = new[] { card.SerialNumber.Text, card.Model.Text, card.BuildDate.Text };
                    open = UI.Field<GridView>(card, "gridView3").RowCount;
                    closed = UI.Field<GridView>(card, "gridView8").RowCount;
                    jobs = UI.Field<GridView>(card, "gridView6").RowCount;
                    // Expected "301,302/J-100/302T-SERV/J-100302": events 301 and 302 in ID order,
                    // then job J-100. After those come event 302 joined to task T-SERV and job
                    // J-100 joined to event 302, each pair concatenated without a separator.
                    stored = Local("SELECT group_concat(ID) FROM (SELECT ID FROM History_Event WHERE Equipment_ID = 'RV1001' ORDER BY ID)") + "/" + Local("SELECT group_concat(ID) FROM History_Job WHERE Equipment_ID = 'RV1001'")
                        + "/" + Local("SELECT group_concat(ID || Task_ID) FROM History_Event_Task") + "/" + Local("SELECT group_concat(Job_ID || Event_ID) FROM History_Job_Event");
                });
            });
            Assert.Equal("RV1001", details[0]);
            Assert.Equal("RX 500", details[1]);
            // Only the first six characters of the current culture's date string are compared, so
            // the rest of the card's format does not matter.
            Assert.StartsWith(new DateTime(2021, 3, 15).ToString().Substring(0, 6), details[2]);
            Assert.Equal(1, open);
            Assert.Equal(1, closed);
            // One row each in the open-event, closed-event and job grids.
            Assert.Equal(1, jobs);
            Assert.Equal("303/0/00", other);
            Assert.Equal("301,302/J-100/302T-SERV/J-100302", stored);
        }

        [Fact]
        public void OpeningAgainReplacesChangedRowsKeepsDirtyOnesAndAddsNewOnes()
        {
            string[] after = null;
            UI.Run(() =>
            {
                // The first opening fills the local history. The SQL then changes event 301, gives
                // 302 a new subject and marks it dirty, and deletes job J-100.
                OnCard(card => { });
                UI.Sql("EJob.db", "UPDATE History_Event SET Subject = 'Changed' WHERE ID = 301; UPDATE History_Event SET Subject = 'Mine', Dirty = 1 WHERE ID = 302; DELETE FROM History_Job WHERE ID = 'J-100'");
                OnCard(card =>
                {
                    after = new[] { Local("SELECT Subject FROM History_Event WHERE ID = 301"), Local("SELECT Subject FROM History_Event WHERE ID = 302"), Local("SELECT COUNT(*) FROM History_Job WHERE ID = 'J-100'") };
                });
            });
            // On the second opening, 301 takes the server's subject again, dirty 302 keeps its
            // local subject, and J-100 is added back.
            Assert.Equal(new[] { "Loader judder", "Mine", "1" }, after);
        }

        [Fact]
        public void WithTheServerDownTheCardShowsTheLocalHistory()
        {
            string serial = null, shown = null;
            UI.Run(() =>
            {
                try
                {
                    OnCard(card =>
                    {
                        serial = card.SerialNumber.Text;
                        shown = UI.Field<GridView>(card, "gridView3").RowCount + "/" + UI.Field<GridView>(card, "gridView8").RowCount + "/" + UI.Field<GridView>(card, "gridView6").RowCount;
                    }, () =>
                    {
                        // Seeds local events with status 0 and 9000 and one job, then stops the
                        // server, all before the card loads. "1/1/1" shows the card falling back
                        // to these rows, one in each grid.
                        UI.Sql("EJob.db", "INSERT OR REPLACE INTO History_Event (ID, Equipment_ID, Status, Dirty) VALUES (301, 'RV1001', 0, 0), (302, 'RV1001', 9000, 0); INSERT OR REPLACE INTO History_Job (ID, Equipment_ID, Dirty) VALUES ('J-100', 'RV1001', 0)");
                        m_Server.Stop();
                    });
                }
                finally
                {
                    // The server is restarted in finally, so later tests in the collection find it
                    // running even if this one fails.
                    m_Server.Start();
                }
            });
            Assert.Equal("RV1001", serial);
            Assert.Equal("1/1/1", shown);
        }

        [Fact]
        public void PastJobAndPastIssueOpenAndTheCardCloses()
        {
            string job = null, issue = null;
            bool closed = false;
            UI.Run(() => OnCard(card =>
            {
                // Each shows its row's fields and closes with its Close button.
                UI.WhenShown<FRM_HJob>(d => { job = d.Text + UI.Field<MemoEdit>(d, "memoEdit1").Text; ((Button)d.CancelButton).PerformClick(); });
                // The job link is given the job ID as a string; the issue link below gets event
                // 302 as a long.
                UI.Call(card, "repositoryItemHyperLinkEdit5_OpenLink", null, new OpenLinkEventArgs("J-100"));
                UI.WhenShown<FRM_HViewIssue>(d => { issue = d.Text + UI.Field<MemoEdit>(d, "memoEdit1").Text; ((Button)d.CancelButton).PerformClick(); });
                UI.Call(card, "repositoryItemHyperLinkEdit7_OpenLink", null, new OpenLinkEventArgs(302L));
                WindowsUIButtonPanel panel = UI.Field<WindowsUIButtonPanel>(card, "windowsUIButtonPanel1");
                // Button 0 of the card's panel closes the card; closed records that, and OnCard
                // then skips its own Close.
                UI.Call(card, "windowsUIButtonPanel1_ButtonClick", panel, new ButtonEventArgs(panel.Buttons[0]));
                closed = !card.Visible;
            }));
            Assert.Contains("Job J-100", job);
            Assert.Contains("Contact: Ann Smith", job);
            Assert.Contains("Issue 302", issue);
            Assert.Contains("Reference: C-302", issue);
            Assert.True(closed);
        }
    }
}
