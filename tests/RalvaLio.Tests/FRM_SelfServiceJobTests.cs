/*
 * Drives the self-service job wizard page by page: machine search, owner check, address choice,
 * open calls, scheduling, contact details and submission, both online and with the server stopped.
 * InWizard starts the main form and sets up the steps for FRM_SelfServiceJob before the tile click
 * that opens it. Afterwards it closes the form if the steps did not, records the DialogResult the
 * form closed with, and rethrows any failure from the steps. Search, Click and PanelClick call the
 * wizard's private handlers by name. ToOpenCalls, ToScheduler and Submit build on one another to
 * reach later pages, and Count reads the local EJob.db or, for a submitted job, the server's
 * database file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The self-service job wizard, from the EJob app's "Self Service Job" tile.
    //====================================================================================
    [Collection("Server")]
    public class FRM_SelfServiceJobTests
    {
        /// <summary>
        /// Kept so the offline tests can stop the shared server and restart it in finally.
        /// </summary>
        private readonly ServerFixture m_Server;

        public FRM_SelfServiceJobTests(ServerFixture server)
        {
            m_Server = server;
        }

        // Opens the wizard from the start and runs the steps on it; the form is closed after them.
        public static DialogResult InWizard(Action<FRM_SelfServiceJob> steps)
        {
            Exception error = null;
            DialogResult result = DialogResult.None;
            using (FRM_Main main = StartTests.Start())
            {
                UI.ClickTile(main, "Service Jobs");
                UI.Pump();
                UI.WhenShown<FRM_SelfServiceJob>(f =>
                {
                    // The result is taken as the form closes, so it holds the DialogResult of the
                    // steps' own closing click or of the final Close. It stays None if the form
                    // never closed.
                    f.FormClosed += (s, e) => result = f.DialogResult;
                    try { steps(f); }
                    catch (Exception ex) { error = ex; }
                    finally { if (f.Visible) f.Close(); }
                });
                // The "Service Jobs" tile is clicked first; the steps run on the wizard that this
                // second tile opens.
                UI.ClickTile(main, "Self Service Job");
            }
            // Rethrown only after the main form is disposed, keeping the original stack trace.
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        public static void Search(FRM_SelfServiceJob f, string serial)
        {
            UI.Field<TextEdit>(f, "SerialSearch").Text = serial;
            // Runs the search button's click handler with the serial already in SerialSearch; the
            // results land in gridView1.
            UI.Call(f, "simpleButton2_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Index of the current wizard page; the tests expect 1 for the owner check, 2 for
        /// addresses and 4 for the scheduler.
        /// </summary>
        private static int Page(FRM_SelfServiceJob f) => UI.Field<XtraTabControl>(f, "xtraTabControl1").SelectedTabPageIndex;

        /// <summary>
        /// The handler name is built from the button's field name, so renaming a control or its
        /// click handler means updating the strings in these tests.
        /// </summary>
        private static void Click(FRM_SelfServiceJob f, string button) => UI.Call(f, button + "_Click", null, EventArgs.Empty);

        private static void PanelClick(FRM_SelfServiceJob f, string panel, int index)
        {
            WindowsUIButtonPanel p = UI.Field<WindowsUIButtonPanel>(f, panel);
            // The panel is passed as the sender, and the button at index is wrapped in
            // ButtonEventArgs.
            UI.Call(f, panel + "_ButtonClick", p, new ButtonEventArgs(p.Buttons[index]));
        }

        // Machine RV1001, owner confirmed, first address picked: the open calls page.
        private static void ToOpenCalls(FRM_SelfServiceJob f)
        {
            // Each press needs the one before it: search, focus the first result and press
            // simpleButton1, confirm the owner with simpleButton4, then focus the first address
            // and press simpleButton8.
            Search(f, "RV1001");
            UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
            Click(f, "simpleButton1");
            Click(f, "simpleButton4");
            UI.Field<GridView>(f, "gridView2").FocusedRowHandle = 0;
            Click(f, "simpleButton8");
        }

        [Fact]
        public void SearchPickAndViewTheMachineCard()
        {
            int all = -1, none = -1, configRows = -1;
            string owner = null, serial = null;
            bool next = false;
            UI.Run(() => InWizard(f =>
            {
                // "RV" matches two machines. "XX", run through an Enter key press in
                // SerialSearch_KeyPress rather than the button, matches none.
                Search(f, "RV");
                all = UI.Field<GridView>(f, "gridView1").RowCount;
                UI.Field<TextEdit>(f, "SerialSearch").Text = "XX";
                UI.Call(f, "SerialSearch_KeyPress", null, new KeyPressEventArgs('\r'));
                none = UI.Field<GridView>(f, "gridView1").RowCount;
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                // Focusing a result fills the owner's name and enables simpleButton1.
                owner = UI.Field<TextEdit>(f, "RName").Text;
                next = UI.Field<SimpleButton>(f, "simpleButton1").Enabled;
                UI.WhenShown<FRM_MachineCard>(card =>
                {
                    serial = card.SerialNumber.Text;
                    // The card's configuration grid is bound to a DataView, whose Count gives the
                    // two configuration rows.
                    configRows = ((DataView)card.gridControl2.DataSource).Count;
                    card.Close();
                });
                UI.Call(f, "repositoryItemHyperLinkEdit1_OpenLink", null, new DevExpress.XtraEditors.Controls.OpenLinkEventArgs("RV1001"));
            }));
            Assert.Equal(2, all);
            Assert.Equal(0, none);
            Assert.Equal("Ralva Farms Ltd", owner);
            Assert.True(next);
            Assert.Equal("RV1001", serial);
            Assert.Equal(2, configRows);
        }

        [Fact]
        public void TheMachineCardStillOpensAfterTheAddressesWereLoaded()
        {
            int configRows = -1;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                Click(f, "simpleButton1");
                Click(f, "simpleButton4");
                // simpleButton7 is pressed on the address page, after its addresses have loaded,
                // before the card link is followed.
                Click(f, "simpleButton7");
                UI.WhenShown<FRM_MachineCard>(card => { configRows = ((DataView)card.gridControl2.DataSource).Count; card.Close(); });
                UI.Call(f, "repositoryItemHyperLinkEdit1_OpenLink", null, new DevExpress.XtraEditors.Controls.OpenLinkEventArgs("RV1001"));
            }));
            Assert.Equal(2, configRows);
        }

        [Fact]
        public void WithTheServerDownTheSearchSaysSo()
        {
            string message = null;
            UI.Run(() => InWizard(f =>
            {
                // The server is stopped only once the wizard is open, so the failure comes from
                // the search and not from start-up.
                m_Server.Stop();
                try
                {
                    Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                    Search(f, "RV1001");
                    message = answer();
                }
                finally
                {
                    m_Server.Start();
                }
            }));
            Assert.StartsWith("Server Connectivity: Unable to connect to the server", message);
        }

        [Fact]
        public void TheOwnerIsConfirmedOrRefused()
        {
            string warning = null;
            int refused = -1, confirmed = -1, addresses = -1;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                Click(f, "simpleButton1");
                // The message answer is set up before the refusing click, and the text it caught
                // is read after.
                Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                Click(f, "simpleButton6");
                warning = answer();
                // Refusing the owner leaves the wizard on page 1; confirming moves it to page 2,
                // where at least two addresses are listed.
                refused = Page(f);
                Click(f, "simpleButton4");
                confirmed = Page(f);
                addresses = UI.Field<GridView>(f, "gridView2").RowCount;
            }));
            Assert.Contains("PLEASE DO NOT PROCEED", warning);
            Assert.Equal(1, refused);
            Assert.Equal(2, confirmed);
            Assert.True(addresses >= 2);
        }

        [Fact]
        public void AddressesAreAddedAmendedAndPicked()
        {
            int added = -1;
            string amended = null;
            bool next = false;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                Click(f, "simpleButton1");
                Click(f, "simpleButton4");
                // Setting DialogResult to OK closes the modal add dialog, and the wizard keeps the
                // new address, so the list grows to at least three.
                UI.WhenShown<FRM_AddressAdd>(d => { d.Add1.Text = "West Barn"; d.City.Text = "Ashby"; d.DialogResult = DialogResult.OK; });
                // Panel button 0 adds an address; button 1 amends the focused one.
                PanelClick(f, "windowsUIButtonPanel2", 0);
                GridView view = UI.Field<GridView>(f, "gridView2");
                added = view.RowCount;
                view.FocusedRowHandle = 0;
                UI.WhenShown<FRM_AddressAdd>(d => { d.Add1.Text = "Home Farm East"; d.DialogResult = DialogResult.OK; });
                PanelClick(f, "windowsUIButtonPanel2", 1);
                view = UI.Field<GridView>(f, "gridView2");
                // The amend is read from the DataTable behind gridControl2. The focused row 0 is
                // address ID 1, which now carries the new first line.
                amended = ((DataTable)UI.Field<DevExpress.XtraGrid.GridControl>(f, "gridControl2").DataSource).Select("ID = 1")[0]["Address_Line1"].ToString();
                view.FocusedRowHandle = 1;
                // With a second address focused, simpleButton8 must stay enabled.
                next = UI.Field<SimpleButton>(f, "simpleButton8").Enabled;
            }));
            Assert.True(added >= 3);
            Assert.Equal("Home Farm East", amended);
            Assert.True(next);
        }
            [Fact]
        public void OpenCallsAreListedViewedReportedAndOneMustBeTicked()
        {
            int calls = -1, tasks = -1, after = -1;
            string reference = null, refused = null;
            UI.Run(() => InWizard(f =>
            {
                ToOpenCalls(f);
                GridView view = UI.Field<GridView>(f, "gridView3");
                calls = view.RowCount;
                view.FocusedRowHandle = 0;
                // The open call's dialog shows reference C-501 and its two tasks, the count read
                // from the dialog's DataView.
                UI.WhenShown<FRM_SelfServiceJob_OpenEvent>(d => { reference = d.textEdit1.Text; tasks = ((DataView)d.gridControl1.DataSource).Count; d.Close(); });
                UI.Call(f, "repositoryItemHyperLinkEdit3_OpenLink", null, new DevExpress.XtraEditors.Controls.OpenLinkEventArgs(view.GetFocusedRowCellValue("ID")));
                Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                // simpleButton17 with no call ticked is refused with a message, and the page
                // stays.
                Click(f, "simpleButton17");
                refused = answer();
                // A new call sent from FRM_SelfServiceEvent through panel button 0 adds one row to
                // the open calls, checked as calls + 1.
                UI.WhenShown<FRM_SelfServiceEvent>(d => { UI.Field<TextEdit>(d, "m_Subject").Text = "Cab door sticks"; UI.Call(d, "Send_Click", null, EventArgs.Empty); });
                PanelClick(f, "windowsUIButtonPanel3", 0);
                after = UI.Field<GridView>(f, "gridView3").RowCount;
            }));
            Assert.True(calls >= 2);
            Assert.Equal("C-501", reference);
            Assert.Equal(2, tasks);
            Assert.Contains("Please select some open calls / notices to process", refused);
            Assert.Equal(calls + 1, after);
        }

        // Open calls ticked (501, a call, and 502, a notice), then the scheduler page.
        private static void ToScheduler(FRM_SelfServiceJob f)
        {
            ToOpenCalls(f);
            // Ticks go into the Process column of the grid's underlying table as "True" or "False"
            // strings. Only 501 and 502 are ticked, and every other row is cleared.
            DataTable events = ((DataView)UI.Field<GridView>(f, "gridView3").DataSource).Table;
            foreach (DataRow row in events.Rows)
            {
                row["Process"] = (row["ID"].ToString() == "501" || row["ID"].ToString() == "502").ToString();
            }
            // With calls ticked, simpleButton17 moves on to the scheduler, page 4.
            Click(f, "simpleButton17");
        }

        [Fact]
        public void TheSchedulerSwitchesViewsSelectsASlotAndEditsAnAppointment()
        {
            SchedulerViewType[] views = new SchedulerViewType[4];
            bool before = true, after = false;
            int page = -1;
            string subject = null, shown = null, refused = null;
            bool stayed = false;
            UI.Run(() => InWizard(f =>
            {
                ToScheduler(f);
                page = Page(f);
                SchedulerControl scheduler = UI.Field<SchedulerControl>(f, "schedulerControl1");
                // Panel buttons 1 to 4 switch to Day, Month, Week and WorkWeek in that order;
                // button 0 is not pressed.
                for (int i = 1; i <= 4; i++)
                {
                    PanelClick(f, "windowsUIButtonPanel1", i);
                    views[i - 1] = scheduler.ActiveViewType;
                }
                // simpleButton20 is disabled until a slot is selected; selecting tomorrow from 9
                // to 11 enables it.
                before = UI.Field<SimpleButton>(f, "simpleButton20").Enabled;
                UI.Call(scheduler, "SetSelection", DateTime.Today.AddDays(1).AddHours(9), DateTime.Today.AddDays(1).AddHours(11));
                after = UI.Field<SimpleButton>(f, "simpleButton20").Enabled;
                // An appointment for today from 9 to 10 is added to the storage, and its edit
                // handler is then called directly, which shows CustomAppointmentForm1 for it.
                Appointment apt = new Appointment(DateTime.Today.AddHours(9), DateTime.Today.AddHours(10));
                scheduler.Storage.Appointments.Add(apt);
                UI.WhenShown<CustomAppointmentForm1>(d =>
                {
                    DateTimePicker start = UI.Field<DateTimePicker>(d, "m_Start"), end = UI.Field<DateTimePicker>(d, "m_End");
                    SimpleButton ok = UI.All(d).OfType<SimpleButton>().First(b => b.Text == "OK");
                    shown = start.Text;
                    UI.Field<TextEdit>(d, "m_Subject").Text = "Service visit";
                    // An end one hour before the start must be refused: the OK click shows a
                    // message and FormClosing is never raised, so the form stays open.
                    end.Value = start.Value.AddHours(-1);
                    Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                    bool closing = false;
                    d.FormClosing += (s, e) => closing = true;
                    ok.PerformClick();
                    refused = answer();
                    stayed = !closing;
                    // Moved to 13 to 15, the same OK click is accepted, and the appointment takes
                    // the subject and times, giving "Service visit 13-15".
                    start.Value = DateTime.Today.AddHours(13);
                    end.Value = DateTime.Today.AddHours(15);
                    ok.PerformClick();
                });
                UI.Call(f, "schedulerControl1_EditAppointmentFormShowing_1", scheduler, new AppointmentFormEventArgs(apt, false));
                subject = apt.Subject + " " + apt.Start.Hour + "-" + apt.End.Hour;
            }));
            Assert.Equal(4, page);
            Assert.Equal(new[] { SchedulerViewType.Day, SchedulerViewType.Month, SchedulerViewType.Week, SchedulerViewType.WorkWeek }, views);
            Assert.False(before);
            Assert.True(after);
            // The start picker shows the appointment's start as day/month/year followed by hours
            // and minutes.
            Assert.Equal(DateTime.Today.ToString("dd/MM/yyyy") + " 09:00", shown);
            Assert.Contains("The end must not be before the start", refused);
            Assert.True(stayed);
            Assert.Equal("Service visit 13-15", subject);
        }

        [Fact]
        public void AContactNameNeedsForenameAndSurname()
        {
            bool refused = false, accepted = true;
            string message = null;
            UI.Run(() => InWizard(f =>
            {
                // CName_Validating is called with a fresh CancelEventArgs each time. A single word
                // sets Cancel and shows a message; forename and surname leave Cancel false.
                TextEdit name = UI.Field<TextEdit>(f, "CName");
                name.Text = "Ann";
                CancelEventArgs e = new CancelEventArgs();
                Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                UI.Call(f, "CName_Validating", name, e);
                refused = e.Cancel;
                message = answer();
                name.Text = "Ann Smith";
                e = new CancelEventArgs();
                UI.Call(f, "CName_Validating", name, e);
                accepted = !e.Cancel;
            }));
            Assert.True(refused);
            Assert.Contains("Forename and Surname", message);
            Assert.True(accepted);
        }

        // Books the job on RV1001 with calls 501 and 502 ticked, and submits it.
        private static string Submit(FRM_SelfServiceJob f)
        {
            // Picks the day after tomorrow from 9 to 12 and moves on with simpleButton20. It then
            // fills the contact's name and e-mail, submits with simpleButton28 and returns the
            // status label's text.
            ToScheduler(f);
            UI.Call(UI.Field<SchedulerControl>(f, "schedulerControl1"), "SetSelection", DateTime.Today.AddDays(2).AddHours(9), DateTime.Today.AddDays(2).AddHours(12));
            Click(f, "simpleButton20");
            UI.Field<TextEdit>(f, "CName").Text = "Ann Smith";
            UI.Field<TextEdit>(f, "CEmail").Text = "ann@example.com";
            Click(f, "simpleButton28");
            return UI.Field<LabelControl>(f, "labelControl12").Text;
        }

        private static long Count(string db, string sql)
        {
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                // The scalar is cast straight to long, so this helper only suits COUNT queries.
                return (long)new Mono.Data.Sqlite.SqliteCommand(sql, connection).ExecuteScalar();
            }
        }

        [Fact]
        public void SubmitSavesTheJobLocallyAndOnTheServerAndFinishCloses()
        {
            string label = null, requestId = null;
            long[] local = null;
            bool finish = false;
            DialogResult result = DialogResult.None;
            UI.Run(() =>
            {
                result = InWizard(f =>
                {
                    label = Submit(f);
                    requestId = UI.Field<string>(f, "m_JobRequestID");
                    string db = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db");
                    // Five local counts, expected 1, 1, 2, 1, 1: the job itself, one follow-up for
                    // call 501 with 501 as its subject, the follow-up's two tasks, one stock line,
                    // and one SS_Job_Event row linking notice 502.
                    local = new[] { "SS_Job WHERE Request_ID = '" + requestId + "'", "FollowUp WHERE Subject = '501' AND Request_ID IN (SELECT Event_Request_ID FROM SS_Job_Event_Request WHERE Job_Request_ID = '" + requestId + "')",
                        "FollowUp_Task WHERE Request_ID IN (SELECT Event_Request_ID FROM SS_Job_Event_Request WHERE Job_Request_ID = '" + requestId + "')",
                        "FollowUp_Task_Stock WHERE Request_ID IN (SELECT Event_Request_ID FROM SS_Job_Event_Request WHERE Job_Request_ID = '" + requestId + "')",
                        "SS_Job_Event WHERE Event_ID = 502 AND Job_Request_ID = '" + requestId + "'" }.Select(q => Count(db, "SELECT COUNT(*) FROM " + q)).ToArray();
                    // simpleButton23 is enabled after the submit, and clicking it closes the
                    // wizard with OK.
                    finish = UI.Field<SimpleButton>(f, "simpleButton23").Enabled;
                    Click(f, "simpleButton23");
                });
            });
            Assert.Equal("Your job has been submitted for processing", label);
            Assert.Equal(new long[] { 1, 1, 2, 1, 1 }, local);
            Assert.True(finish);
            Assert.Equal(DialogResult.OK, result);
            // The server's store has the job and its follow-up.
            string store = Directory.GetDirectories(Path.GetTempPath(), "ralvalio-tests-*").Select(d => Path.Combine(d, "server.db"))
                .First(s => File.Exists(s) && Count(s, "SELECT COUNT(*) FROM sqlite_master WHERE name = 'SS_Job'") == 1 && Count(s, "SELECT COUNT(*) FROM SS_Job WHERE Request_ID = '" + requestId + "'") == 1);
            // The server holds one event request for the job, matching the single call follow-up
            // saved locally.
            Assert.Equal(1, Count(store, "SELECT COUNT(*) FROM SS_Job_Event_Request WHERE Job_Request_ID = '" + requestId + "'"));
        }

        [Fact]
        public void WithTheServerDownTheJobIsKeptLocallyAndCancelCloses()
        {
            string label = null, message = null;
            long saved = -1;
            DialogResult result = DialogResult.None;
            UI.Run(() =>
            {
                result = InWizard(f =>
                {
                    ToScheduler(f);
                    UI.Call(UI.Field<SchedulerControl>(f, "schedulerControl1"), "SetSelection", DateTime.Today.AddDays(3).AddHours(9), DateTime.Today.AddDays(3).AddHours(10));
                    Click(f, "simpleButton20");
                    UI.Field<TextEdit>(f, "CName").Text = "Bob Jones";
                    // The server is stopped after the slot is chosen but before the submit, so
                    // only the submission meets the stopped server.
                    m_Server.Stop();
                    try
                    {
                        Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                        Click(f, "simpleButton28");
                        message = answer();
                    }
                    finally
                    {
                        m_Server.Start();
                    }
                    label = UI.Field<LabelControl>(f, "labelControl12").Text;
                    // Dirty = 1 marks the job as kept locally for later synchronisation.
                    saved = Count(Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db"),
                        "SELECT COUNT(*) FROM SS_Job WHERE Dirty = 1 AND Request_ID = '" + UI.Field<string>(f, "m_JobRequestID") + "'");
                    // simpleButton3 cancels, and the wizard closes with DialogResult.Cancel.
                    Click(f, "simpleButton3");
                });
            });
            Assert.StartsWith("Server Connectivity: Unable to connect to the server", message);
            Assert.Equal("Your Job has been queued for later syncronisation", label);
            Assert.Equal(1, saved);
            Assert.Equal(DialogResult.Cancel, result);
        }
            [Fact]
        public void AFollowUpTaskIsSavedWithItsPart()
        {
            string saved = null;
            DialogResult result = DialogResult.None;
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    UI.ClickTile(main, "Service Jobs");
                    UI.Pump();
                    // INSERT OR IGNORE leaves an existing task 77 or stock S-OIL row in place, so
                    // the seed also works on a database that already has them.
                    UI.Sql("EJob.db", "INSERT OR IGNORE INTO Task (ID, Description) VALUES (77, 'Oil change'); INSERT OR IGNORE INTO Stock (ID, Description) VALUES ('S-OIL', 'Oil 20l')");
                    // The follow-up task dialog is built directly for request R-77, outside the
                    // wizard, and shown modally. Its steps pick task, stock and quantity, then
                    // call Save_Click.
                    using (FRM_FollowUp_Task dlg = new FRM_FollowUp_Task("R-77", string.Empty))
                    {
                        UI.WhenShown<FRM_FollowUp_Task>(d =>
                        {
                            UI.Field<ComboBoxEdit>(d, "m_Task").EditValue = "77";
                            UI.Field<ComboBoxEdit>(d, "m_Stock").EditValue = "S-OIL";
                            // The quantity is given as the decimal 2, which the count below
                            // matches as Quantity = 2.
                            UI.Field<SpinEdit>(d, "m_Quantity").EditValue = 2m;
                            UI.Call(d, "Save_Click", null, EventArgs.Empty);
                        });
                        result = dlg.ShowDialog();
                    }
                    string db = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db");
                    // "1/1" means one task row for R-77 with task 77, and one stock row with S-OIL
                    // and quantity 2.
                    saved = Count(db, "SELECT COUNT(*) FROM FollowUp_Task WHERE Request_ID = 'R-77' AND Task_ID = '77'") + "/" +
                        Count(db, "SELECT COUNT(*) FROM FollowUp_Task_Stock WHERE Request_ID = 'R-77' AND Stock_ID = 'S-OIL' AND Quantity = 2");
                }
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("1/1", saved);
        }
    }
}
