/*
 * Drives the job-editing form end to end against a seeded SQLite job database, checking both what
 * the form shows and which rows it writes. Open seeds job 901 and clicks its Recent tile. Edit,
 * Activate, Press, Link and Raise reach non-public DevExpress grid and editor members through
 * reflection, so each test can trigger a cell editor, button or link event without real mouse
 * input. Db and HandleOf then read the results back from the database and the grids. The tests
 * share the "Server" collection fixture and the on-disk EJob.db, so xUnit runs them one after
 * another, and Dispose removes the job row after each one.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // EventGeneric: a seeded job opened from the EJob app's Recent tile.
    //====================================================================================
    [Collection("Server")]
    public class EventGenericTests : IDisposable
    {
        /// <summary>
        /// App identifier used in three places: OpenApp, the folder that Cleanup builds the
        /// database path from, and the Guid that StoreArticle passes to the data server.
        /// </summary>
        public const string EJob = "F6D12E3F-108A-4420-9CF9-37DC50A7B9A7";

        /// <summary>
        /// Shared collection fixture. SidePanelShowsProcedureArticleHyperlinkAndLinkError stops it
        /// to check the unreachable-server message and always starts it again in a finally block.
        /// </summary>
        private readonly ServerFixture m_Server;

        /// <summary>
        /// xUnit creates a new instance for every test and passes in the one fixture that the
        /// "Server" collection shares.
        /// </summary>
        public EventGenericTests(ServerFixture server)
        {
            m_Server = server;
        }

        // Takes job 901 out again so the other tests see no Recent tile of it.
        public void Dispose()
        {
            // xUnit calls Dispose after each test, so every test ends with the seeded event
            // removed whether it passed or failed.
            Cleanup();
        }

        /// <summary>
        /// Static, so code outside this class's tests can also call it. When the database file is
        /// absent it does nothing instead of creating an empty database.
        /// </summary>
        public static void Cleanup()
        {
            // The path is local application data, then two fixed folder names, then the EJob
            // identifier, then Data\EJob.db, so it points at the same app the tests open.
            string db = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DordaRio", "RalvaLio", EJob, "Data", "EJob.db");
            if (System.IO.File.Exists(db))
            {
                using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + db))
                {
                    c.Open();
                    // Only the Event row is deleted here. Its tasks, documents, attributes and
                    // history stay until the next Open, whose DELETE statements clear them before
                    // inserting again.
                    new Mono.Data.Sqlite.SqliteCommand("DELETE FROM Event WHERE ID = 901", c).ExecuteNonQuery();
                }
            }
        }

        // Seeds job 901 (three tasks, a document with one attribute per DataType, parts, pictures,
        // history) into EJob.db, opens the app again and clicks the job's Recent tile.
        public static EventGeneric Open(FRM_Main main, int eventStatus = 1)
        {
            // The app is opened once before the seed SQL and once after it. Only the later open
            // comes after the inserts, so only that one can show the "Job 901" tile clicked below.
            main.OpenApp(EJob, "Service Jobs");
            // The leading DELETEs make the seed repeatable. Task, Stock, SYSTEM_LookupSet and
            // Equipment_Image are emptied completely, so the seeded rows are the only ones. Only
            // task 9011 has a document (D901), and only task 2 has Type 2000. Attributes 1–4 form
            // section General and 5–18 form section Checks, which is why the grids later show 4
            // and then 14 rows. Attribute 1 is Required, ImageEnabled and has SOP text, 4 is
            // ReadOnly, 13 uses lookup set Colour, and 15 links to article 7. Index is quoted
            // because it is an SQL keyword.
            UI.Sql("EJob.db", $@"
DELETE FROM Event WHERE ID = 901; DELETE FROM Event_Task WHERE Event_ID = 901; DELETE FROM Document WHERE ID IN ('D901', 'D902');
DELETE FROM Document_Attribute WHERE Document_ID = 'D901'; DELETE FROM Document_Attribute_Image WHERE Document_ID = 'D901';
DELETE FROM Event_Task_Stock WHERE Task_ID IN (9011, 9012, 9013); DELETE FROM Task; DELETE FROM Stock; DELETE FROM SYSTEM_LookupSet;
DELETE FROM Equipment_Image; DELETE FROM History_Job WHERE ID = 'J77'; DELETE FROM History_Event WHERE ID = 55;
INSERT INTO Event (ID, Subject, Status, Equipment_ID, Notes) VALUES (901, 'Job 901', {eventStatus}, 'EQ1', 'first notes');
INSERT INTO Task (ID, Description, Type) VALUES (1, 'Service', 1000), (2, 'Fit parts', 2000), (3, 'Inspect', 1000);
INSERT INTO Event_Task (ID, Event_ID, Task_ID, Description, Status) VALUES (9011, 901, 1, 'Service', 1), (9012, 901, 2, 'Fit parts', 1), (9013, 901, 3, 'Inspect', 1);
INSERT INTO Document (ID, Task_ID, Name, Status) VALUES ('D901', 9011, 'Checklist', 1);
INSERT INTO Document_Attribute (Document_ID, ID, Section_Name, Section_Index, ""Index"", Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_Link, SOP_Text) VALUES
 ('D901', 1, 'General', 1, 1, 'Hours', 'Hours run', 1, NULL, 1, 0, 1, NULL, NULL, '<p>Read the hour meter</p>'),
 ('D901', 2, 'General', 1, 2, 'Manual', 'Manual link', 5, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 3, 'General', 1, 3, 'Remarks', 'Remarks', 10, 'short', 0, 0, 0, NULL, NULL, NULL),
 ('D901', 4, 'General', 1, 4, 'Serial', 'Serial', 1, 'S-1', 0, 1, 0, NULL, NULL, NULL),
 ('D901', 5, 'Checks', 2, 1, 'Date', 'Date done', 20, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 6, 'Checks', 2, 2, 'Time', 'Time done', 25, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 7, 'Checks', 2, 3, 'Oil', 'Oil level', 30, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 8, 'Checks', 2, 4, 'Tyres', 'Tyres', 31, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 9, 'Checks', 2, 5, 'Wear', 'Wear', 35, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 10, 'Checks', 2, 6, 'Clean', 'Clean', 40, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 11, 'Checks', 2, 7, 'Lights', 'Lights', 41, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 12, 'Checks', 2, 8, 'Horn', 'Horn', 42, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 13, 'Checks', 2, 9, 'Colour', 'Colour', 50, NULL, 0, 0, 0, 'Colour', NULL, NULL),
 ('D901', 14, 'Checks', 2, 10, 'Brakes', 'Brakes', 60, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 15, 'Checks', 2, 11, 'Steering', 'Steering', 61, NULL, 0, 0, 0, NULL, 7, NULL),
 ('D901', 16, 'Checks', 2, 12, 'Memo', 'Long memo', 11, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 17, 'Checks', 2, 13, 'Rich', 'Rich text', 12, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D901', 18, 'Checks', 2, 14, 'Sign', 'Signature', 999, NULL, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Stock (ID, Description, Quantity) VALUES ('P1', 'Oil filter', 10);
INSERT INTO SYSTEM_LookupSet (LookupSet, Value, Description) VALUES ('Colour', 'R', 'Red'), ('Colour', 'G', 'Green');
INSERT INTO Equipment_Image (ID, Equipment_ID, Tag, Comments, Dirty) VALUES ('EQIMG1', 'EQ1', 'Front', 'front view', 0);
INSERT INTO History_Job (ID, Equipment_ID, Status, Reference, Start) VALUES ('J77', 'EQ1', 8900, 'Old service', '2025-01-02');
INSERT INTO History_Event (ID, Equipment_ID, Status, Subject, Creation_Date) VALUES (55, 'EQ1', 9000, 'Leaking hose', '2025-02-03');");
            // This second open comes after the inserts, so its Recent tiles include the seeded
            // event, whose Subject 'Job 901' is the tile text clicked next.
            main.OpenApp(EJob, "Service Jobs");
            UI.Pump();
            UI.ClickTile(main, "Job 901");
            UI.Pump();
            // Forms from earlier opens may still be in the control tree but disposed. Single
            // throws when there is no live EventGeneric or more than one, so a double-opened form
            // fails the test here.
            return UI.All(main).OfType<EventGeneric>().Single(c => !c.IsDisposed);
        }

        // The editor a cell of a view gets (CustomRowCellEdit applied).
        public static RepositoryItem Edit(GridView view, int handle, string columnName)
        {
            // Columns are matched by their Name, not FieldName; names such as "colAddParts" and
            // "ColStart" are design-time names. First throws when no column has that name.
            var column = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().First(c => c.Name == columnName);
            // GetCellEdit is non-public and is found by name. The handle is passed as given, so
            // tests get it from HandleOf or use row 0 directly.
            return (RepositoryItem)typeof(GridView).GetMethod("GetCellEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { handle, column });
        }

        // Presses button `index` of a button editor holding `value`, as the grid's in-place editor does.
        public static void Press(RepositoryItem item, int index, object value)
        {
            // The cast throws InvalidCastException when the cell's editor is not a button editor,
            // so a wrong editor type fails the test here.
            RepositoryItemButtonEdit b = (RepositoryItemButtonEdit)item;
            // A standalone ButtonEdit stands in for the grid's in-place editor as the event
            // sender. Its EditValue carries the row key in the type the handler reads, for example
            // 9011L for a task, "D901" for a document, or 10 for an attribute row.
            ButtonEdit editor = new ButtonEdit { EditValue = value };
            // ButtonPressedEventArgs wraps the button at that index. An index beyond the editor's
            // Buttons collection throws before any handler runs.
            typeof(RepositoryItemButtonEdit).GetMethod("RaiseButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { editor, new ButtonPressedEventArgs(b.Buttons[index]) });
            UI.Pump(100);
        }

        /// <summary>
        /// Raises OpenLink on a hyperlink item with a new HyperLinkEdit as sender and the same
        /// value in the event args. Tests pass either a filter word ("Parts", "Open", "All"), a
        /// history ID, or a file path that the handler opens.
        /// </summary>
        public static void Link(RepositoryItem item, object value)
        {
            typeof(RepositoryItemHyperLinkEdit).GetMethod("RaiseOpenLink", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { new HyperLinkEdit { EditValue = value }, new OpenLinkEventArgs(value) });
            UI.Pump(100);
        }

        // Opens the cell's in-place editor as a click on it does; null when the grid refuses.
        public static BaseEdit Activate(GridView view, int handle, string columnName)
        {
            // The column is found by Name exactly as in Edit, so the two helpers address the same
            // cell for the same arguments.
            var column = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().First(c => c.Name == columnName);
            // GetType returns null if the type name is not in the grid assembly, and
            // CreateInstance then throws, so a renamed internal type fails loudly.
            Type cellType = typeof(GridView).Assembly.GetType("DevExpress.XtraGrid.Views.Base.PaintedCell");
            // The cell is built through its non-public constructor with empty bounds and a null
            // fourth argument. No screen position is needed because activation goes through the
            // view, not through a mouse hit test.
            object cell = Activator.CreateInstance(cellType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, column, System.Drawing.Rectangle.Empty, null }, null);
            // ActivateCell receives Point.Empty as the click point, so activation does not depend
            // on where the cell is drawn.
            typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetMethod("ActivateCell", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { cell, System.Drawing.Point.Empty });
            // ActiveEditor stays null when the view refuses to open an editor. That is how
            // FillSections detects the ReadOnly attribute 4.
            return (BaseEdit)typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetProperty("ActiveEditor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        /// <summary>
        /// The method is looked up on the runtime type, so a protected or internal method inherited
        /// from a base class is found, while a private method declared only on a base class is not.
        /// Tests fire RaiseDoubleClick, RaiseButtonClick and RaiseQueryPopUp on an editor's
        /// Properties this way.
        /// </summary>
        public static void Raise(object item, string method, params object[] args)
        {
            item.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).Invoke(item, args);
            UI.Pump(100);
        }

        /// <summary>
        /// Opens a new connection for every query, using the DataDirectory path the AppDomain
        /// holds, and returns the first column of the first row. SQLite integers come back as long,
        /// so assertions compare with 8900L or 1L, or build a string from several results.
        /// </summary>
        public static object Db(string sql)
        {
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db")))
            {
                c.Open();
                return new Mono.Data.Sqlite.SqliteCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// Values are compared as text, so an int 9012 matches a long or string cell. The first
        /// match wins, and -1 is returned when no row matches.
        /// </summary>
        public static int HandleOf(GridView view, string field, object value)
        {
            for (int i = 0; i < view.RowCount; i++)
                if (view.GetRowCellValue(i, field).ToString() == value.ToString()) return i;
            return -1;
        }

        [Fact]
        public void OpenJobShowsTasksStatusesAndPartsButton()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    // All three seeded Event_Task rows for event 901 are listed, and each still
                    // has its seeded status of 1.
                    Assert.Equal(3, tasks.RowCount);
                    Assert.Equal("1", tasks.GetRowCellValue(0, "Status").ToString());
                    // Task 9012 uses Task 2, the only Task with Type 2000, and it is the only row
                    // whose add-parts button is visible. Task 9011, with Type 1000, has it hidden.
                    Assert.True(((RepositoryItemButtonEdit)Edit(tasks, HandleOf(tasks, "ID", 9012), "colAddParts")).Buttons[0].Visible);
                    Assert.False(((RepositoryItemButtonEdit)Edit(tasks, HandleOf(tasks, "ID", 9011), "colAddParts")).Buttons[0].Visible);
                    // Every task starts at status 1, so the clock-in button (index 0 of ColStart)
                    // is visible on the first row.
                    Assert.True(((RepositoryItemButtonEdit)Edit(tasks, 0, "ColStart")).Buttons[0].Visible);
                }
            });
        }

        [Fact]
        public void ClockInFinishCompleteAndContinueTasks()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    var tabs = UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1");
                    // Clock in the task with a document: task, event and document at 1000, the document's first section shown.
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    // Tab page 1 holds the document. Clocking in a task that has a document
                    // switches to it at once.
                    Assert.Equal(1, tabs.SelectedTabPageIndex);
                    // One panel button per section: General and Checks.
                    Assert.Equal(2, UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(eg, "windowsUIButtonPanel1").Buttons.Count);
                    // Only the first section's rows are shown: attributes 1–4 of General.
                    Assert.Equal(4, UI.Field<GridView>(eg, "gridView3").RowCount);
                    // Joining the three scalars with "|" checks task, event and document together
                    // in one assertion, and a failure shows all three values.
                    Assert.Equal("1000|1000|1000", $"{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}|{Db("SELECT Status FROM Document WHERE ID = 'D901'")}");
                    // Finish (pause) it.
                    tabs.SelectedTabPageIndex = 0;
                    // After returning to the task page, focus is put back on task 9011 before its
                    // finish button (index 1) is pressed.
                    tasks.FocusedRowHandle = HandleOf(tasks, "ID", 9011);
                    Press(Edit(tasks, tasks.FocusedRowHandle, "ColStart"), 1, 9011L);
                    // Finishing (pausing) moves task, event and document from 1000 to 1800
                    // together.
                    Assert.Equal("1800|1800|1800", $"{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}|{Db("SELECT Status FROM Document WHERE ID = 'D901'")}");
                    // A task without documents: clock in swaps to finish/complete, complete sets 8900.
                    int inspect = HandleOf(tasks, "ID", 9013);
                    // Task 9013 has no document, so clocking it in leaves the task page showing,
                    // as the next assertion checks.
                    Press(Edit(tasks, inspect, "ColStart"), 0, 9013L);
                    Assert.Equal(0, tabs.SelectedTabPageIndex);
                    // Once clocked in, the task's Complete button (index 0 of ColComplete)
                    // appears.
                    Assert.True(((RepositoryItemButtonEdit)Edit(tasks, inspect, "ColComplete")).Buttons[0].Visible);
                    Press(Edit(tasks, inspect, "ColComplete"), 0, 9013L);
                    // Completing writes 8900 to the task row straight away.
                    Assert.Equal(8900L, Db("SELECT Status FROM Event_Task WHERE ID = 9013"));
                    // A completed task shows button 1 of ColComplete instead, which is the
                    // continue button pressed next.
                    Assert.True(((RepositoryItemButtonEdit)Edit(tasks, inspect, "ColComplete")).Buttons[1].Visible);
                    // Continue a task: its document opens on the document page.
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColComplete"), 1, 9011L);
                    Assert.Equal(1, tabs.SelectedTabPageIndex);
                    Assert.Equal(4, UI.Field<GridView>(eg, "gridView3").RowCount);
                }
            });
        }

        [Fact]
        public void ExpandTaskAndUseDocumentRowButtons()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    // The part for 9011 and a second document D902, already at status 8900, are
                    // inserted after the form has loaded, so ShowModule("901") is called to reload
                    // the job with them.
                    UI.Sql("EJob.db", "INSERT INTO Event_Task_Stock (Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (9011, 'P1', 2, 0); INSERT INTO Document (ID, Task_ID, Name, Status) VALUES ('D902', 9011, 'Done sheet', 8900)");
                    UI.Call(eg, "ShowModule", "901");
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView docs = UI.Field<GridView>(eg, "gridView4");
                    tasks.FocusedRowHandle = HandleOf(tasks, "ID", 9011);
                    // The "Parts" link on focused task 9011 lists its stock rows, giving the
                    // single P1 row just inserted.
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit12"), "Parts");
                    Assert.Equal(1, UI.Field<GridView>(eg, "gridView11").RowCount);
                    // "Open" filters out finished documents with Status < 8900, so only D901
                    // remains and D902 (8900) is hidden.
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit13"), "Open");
                    Assert.Equal(1, docs.RowCount);
                    Assert.Equal("Status < 8900", docs.ActiveFilterString);
                    // "All" clears the filter entirely, leaving an empty filter string rather than
                    // another condition.
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit15"), "All");
                    Assert.Equal("", docs.ActiveFilterString);
                    // Each document row's button cell has the buttons of its own status: Start for D901, View for D902.
                    UI.Pump();
                    // Each row's editor is taken from the row holding that Document_ID, so the
                    // check covers the per-row choice of buttons rather than one shared state.
                    var start = (RepositoryItemButtonEdit)Edit(docs, HandleOf(docs, "Document_ID", "D901"), "Doc");
                    var view = (RepositoryItemButtonEdit)Edit(docs, HandleOf(docs, "Document_ID", "D902"), "Doc");
                    // The order is D901 Start, D901 View, D902 Start, D902 View. D901 at status 1
                    // shows Start only, and D902 at 8900 shows View only.
                    Assert.Equal("True|False|False|True", $"{start.Buttons[0].Visible}|{start.Buttons[2].Visible}|{view.Buttons[0].Visible}|{view.Buttons[2].Visible}");
                    // Start, pause and view the document from its row.
                    RepositoryItem btn = UI.Field<RepositoryItem>(eg, "BTN_DOC");
                    Press(btn, 0, "D901");
                    Assert.Equal(1, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1").SelectedTabPageIndex);
                    // Starting the document from its row clocks in its task too, so both are at
                    // 1000.
                    Assert.Equal("1000|1000", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}");
                    Press(btn, 1, "D901");
                    // Pausing from the row moves document, task and event to 1800, and the grid
                    // row shows the new status without being reloaded.
                    Assert.Equal("1800|1800|1800", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}");
                    Assert.Equal("1800", docs.GetRowCellValue(0, "Status").ToString());
                    // View (button 2) opens the document page on its first section, with its 4
                    // rows.
                    Press(btn, 2, "D901");
                    Assert.Equal(1, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal(4, UI.Field<GridView>(eg, "gridView3").RowCount);
                }
            });
        }

        [Fact]
        public void AddPartsAddTaskAndSaveNotes()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    // simpleButton13 switches to tab page 2, which shows the event's Notes from
                    // the seed.
                    UI.Field<SimpleButton>(eg, "simpleButton13").PerformClick();
                    var tabs = UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1");
                    Assert.Equal(2, tabs.SelectedTabPageIndex);
                    Control notes = UI.Field<Control>(eg, "richEditControl4");
                    Assert.Equal("first notes", notes.Text);
                    // A click selects the editor, so what is typed goes into it.
                    notes.Select();
                    Assert.True(notes.Focused);
                    notes.Text = "new notes";
                    // OnLeave is invoked directly, as moving focus away would, and that is what
                    // writes the notes to the Event row checked next.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(notes, new object[] { EventArgs.Empty });
                    Assert.Equal("new notes", Db("SELECT Notes FROM Event WHERE ID = 901"));
                    tabs.SelectedTabPageIndex = 0;
                    // The add-parts dialog's actions are registered before the press that opens
                    // it. They set quantity 3 and click simpleButton1.
                    UI.WhenShown<FRM_AddParts>(f => { UI.Field<SpinEdit>(f, "spinEdit1").EditValue = 3m; UI.Field<SimpleButton>(f, "simpleButton1").PerformClick(); });
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9012), "colAddParts"), 0, 9012L);
                    // P1 is the only Stock row, so it is the part added. Convert.ToDecimal accepts
                    // whatever numeric type SQLite returns for the quantity.
                    Assert.Equal(3m, Convert.ToDecimal(Db("SELECT Quantity FROM Event_Task_Stock WHERE Task_ID = 9012 AND Stock_ID = 'P1'")));
                    DS_Job ds = UI.Field<DS_Job>(eg, "DS_Job");
                    // The in-memory DS_Job gets exactly one part row for task 9012, matching the
                    // database.
                    Assert.Single(ds.Event_Task_Stock.Select("Task_ID = 9012"));
                    // Clock-in empties the parts and fills them again with the tasks.
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9013), "ColStart"), 0, 9013L);
                    // After clocking in another task, the reloaded parts still hold one row for
                    // 9012, so the reload neither drops nor duplicates it.
                    Assert.Single(ds.Event_Task_Stock.Select("Task_ID = 9012"));
                    // This time the dialog is confirmed with its default quantity.
                    UI.WhenShown<FRM_AddParts>(f => UI.Field<SimpleButton>(f, "simpleButton1").PerformClick());
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9012), "colAddParts"), 0, 9012L);
                    // Adding the same part again creates a second row rather than raising the
                    // quantity of the first one.
                    Assert.Equal(2, ds.Event_Task_Stock.Select("Task_ID = 9012").Length);
                    // The task-add dialog picks its first row (one of the seeded Task rows) and
                    // confirms. simpleButton17 opens it.
                    UI.WhenShown<FRM_EJob_TaskAdd>(f => { UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0; UI.Field<SimpleButton>(f, "simpleButton1").PerformClick(); });
                    UI.Field<SimpleButton>(eg, "simpleButton17").PerformClick();
                    UI.Pump();
                    Assert.Equal(4, tasks.RowCount);
                    // The new task is both shown in the grid and written to Event_Task, making
                    // four rows for event 901.
                    Assert.Equal(4L, Db("SELECT COUNT(*) FROM Event_Task WHERE Event_ID = 901"));
                }
            });
        }

        [Fact]
        public void FillSectionsWithEachEditorPhotoSignatureAndGallery()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView doc = UI.Field<GridView>(eg, "gridView3");
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    SimpleButton next = UI.Field<SimpleButton>(eg, "simpleButton11");
                    // simpleButton12 goes back a section and is hidden on the first one.
                    Assert.False(UI.Field<SimpleButton>(eg, "simpleButton12").Visible);
                    // A required value left empty keeps the first section.
                    next.PerformClick();
                    // m_Step is the form's current section number, starting at 1. Attribute 1 is
                    // Required and still empty, so next keeps it at 1.
                    Assert.Equal(1, UI.Field<int>(eg, "m_Step"));
                    BaseEdit ed = Activate(doc, HandleOf(doc, "ID", 1), "colValue");
                    ed.EditValue = "12";
                    // UpdateCurrentRow commits the edit, and the value reaches the database at
                    // once, without a separate save.
                    doc.UpdateCurrentRow();
                    Assert.Equal("12", Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 1"));
                    // Attribute 4 is ReadOnly, so the view opens no editor and Activate returns
                    // null.
                    Assert.Null(Activate(doc, HandleOf(doc, "ID", 4), "colValue"));
                    UI.WhenShown<FRM_TextEdit>(f => { f.richEditControl1.Text = "a long text"; f.buttonOK.PerformClick(); });
                    // Attribute 3 has DataType 10. A double-click on its editor opens the
                    // text-edit dialog, whose text is then saved as the value.
                    ed = Activate(doc, HandleOf(doc, "ID", 3), "colValue");
                    Raise(ed.Properties, "RaiseDoubleClick", ed, EventArgs.Empty);
                    Assert.Equal("a long text", Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 3"));
                    // The checklist grid must keep a usable width that is at least 100 and no
                    // wider than the form.
                    Assert.InRange(UI.Field<Control>(eg, "gridControl4").Width, 100, eg.Width);
                    next.PerformClick();
                    // With the required value filled in, next moves to step 2, the Checks section.
                    Assert.Equal(2, UI.Field<int>(eg, "m_Step"));
                    var sections = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(eg, "windowsUIButtonPanel1").Buttons;
                    // The section panel marks the current section: the first button is unchecked
                    // and the second is checked.
                    Assert.Equal("False|True", $"{sections[0].Properties.Checked}|{sections[1].Properties.Checked}");
                    Assert.Equal(14, doc.RowCount);
                    // simpleButton9 appears on the last section. FinishDocument uses it to finish
                    // the document.
                    Assert.True(UI.Field<SimpleButton>(eg, "simpleButton9").Visible);
                    // Each DataType gets its editor.
                    var types = new System.Collections.Generic.Dictionary<int, Type> {
                        { 5, typeof(RepositoryItemDateEdit) }, { 6, typeof(RepositoryItemTimeEdit) }, { 7, typeof(RepositoryItemCalcEdit) },
                        { 8, typeof(RepositoryItemSpinEdit) }, { 9, typeof(RepositoryItemTrackBar) }, { 10, typeof(RepositoryItemCheckEdit) },
                        { 11, typeof(RepositoryItemToggleSwitch) }, { 12, typeof(RepositoryItemToggleSwitch) }, { 13, typeof(RepositoryItemLookUpEdit) },
                        { 14, typeof(RepositoryItemButtonEdit) }, { 15, typeof(RepositoryItemButtonEdit) }, { 16, typeof(RepositoryItemMemoExEdit) },
                        { 17, typeof(RepositoryItemRichTextEdit) }, { 18, typeof(RepositoryItemImageComboBox) } };
                    foreach (var t in types)
                        Assert.IsType(t.Value, Edit(doc, HandleOf(doc, "ID", t.Key), "colValue"));
                    // Multi-choice and toggle save at once; the lookup shows only its set.
                    ed = Activate(doc, HandleOf(doc, "ID", 14), "colValue");
                    // Attribute 14 gets a multi-choice button editor. Pressing its button 1 stores
                    // "No" immediately.
                    Raise(ed.Properties, "RaiseButtonClick", ed, new ButtonPressedEventArgs(((RepositoryItemButtonEdit)ed.Properties).Buttons[1]));
                    Assert.Equal("No", Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 14"));
                    // Only activating the toggle of attribute 11 already writes "True".
                    Activate(doc, HandleOf(doc, "ID", 11), "colValue");
                    UI.Pump(100);
                    Assert.Equal("True", Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 11"));
                    ed = Activate(doc, HandleOf(doc, "ID", 13), "colValue");
                    // Opening the lookup's popup filters the shared SYSTEM_LookupSet view down to
                    // attribute 13's set, Colour.
                    Raise(ed.Properties, "RaiseQueryPopUp", ed, new System.ComponentModel.CancelEventArgs());
                    Assert.Equal("LookupSet ='Colour'", UI.Field<DS_Job>(eg, "DS_Job").SYSTEM_LookupSet.DefaultView.RowFilter);
                    // A photo for a row, then the gallery edits its comment and deletes it.
                    RepositoryItem cam = UI.Field<RepositoryItem>(eg, "CamBTN");
                    doc.FocusedRowHandle = HandleOf(doc, "ID", 10);
                    UI.WhenShown<FRM_Picture>(f => { f.textComment.Text = "dirty"; f.buttonOK.PerformClick(); });
                    // The comment typed here is replaced through the gallery below, which shows
                    // that editing the comment really rewrites the stored row.
                    Press(cam, 0, 10);
                    Assert.Equal(1L, Db("SELECT COUNT(*) FROM Document_Attribute_Image WHERE Document_ID = 'D901' AND Attribute_ID = 10"));
                    // Checking the first picture's edit box makes the gallery open a picture
                    // dialog for it, whose new comment "clean" is saved when the gallery closes.
                    UI.WhenShown<FRM_Gallery>(f => { f.EditChecks[0].Checked = true; UI.WhenShown<FRM_Picture>(p => { p.textComment.Text = "clean"; p.buttonOK.PerformClick(); }); f.buttonClose.PerformClick(); });
                    Press(cam, 0, 10);
                    Assert.Equal("clean", Db("SELECT Comments FROM Document_Attribute_Image WHERE Document_ID = 'D901' AND Attribute_ID = 10"));
                    // Checking the delete box and closing removes the attribute's only picture
                    // row.
                    UI.WhenShown<FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.buttonClose.PerformClick(); });
                    Press(cam, 0, 10);
                    Assert.Equal(0L, Db("SELECT COUNT(*) FROM Document_Attribute_Image WHERE Document_ID = 'D901' AND Attribute_ID = 10"));
                    // A signature.
                    doc.FocusedRowHandle = HandleOf(doc, "ID", 18);
                    UI.WhenShown<FRM_Signature>(f => { f.sketchPad1.DrawLine(new System.Drawing.Point(10, 10), new System.Drawing.Point(90, 60)); f.buttonOK.PerformClick(); });
                    // Button 1 of CamBTN opens the signature pad for row 18. A drawn line followed
                    // by OK leaves a non-empty Value, and IFNULL turns a NULL into the empty
                    // string the assertion rejects.
                    Press(cam, 1, 18);
                    Assert.NotEqual("", Db("SELECT IFNULL(Value, '') FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 18"));
                    // Back and forth: the signed row's picture is loaded again.
                    UI.Field<SimpleButton>(eg, "simpleButton12").PerformClick();
                    next.PerformClick();
                    // Going back one section and forward again rebuilds the section, and the
                    // signed row's picture is the one image in imageList1.
                    Assert.Equal(1, UI.Field<ImageList>(eg, "imageList1").Images.Count);
                    // The equipment gallery: a new picture, then back to the task list with check-in.
                    var panel = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(eg, "windowsUIButtonPanel3");
                    UI.WhenShown<FRM_Gallery>(f => { UI.WhenShown<FRM_Picture>(p => p.buttonOK.PerformClick()); f.buttonNew.PerformClick(); });
                    // Button 2 of the side panel opens the equipment gallery. A new picture
                    // accepted unchanged adds a second Equipment_Image row next to the seeded
                    // EQIMG1.
                    UI.Call(panel, "Press", 2);
                    UI.Pump();
                    Assert.Equal(2L, Db("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'EQ1'"));
                    // A delete alone in the equipment gallery is saved.
                    UI.WhenShown<FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.buttonClose.PerformClick(); });
                    // Closing the gallery with only a delete checked still writes the change,
                    // taking the count from 2 back to 1.
                    UI.Call(panel, "Press", 2);
                    UI.Pump();
                    Assert.Equal(1L, Db("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'EQ1'"));
                    // Button 0 of the same panel returns to the task list on tab page 0.
                    UI.Call(panel, "Press", 0);
                    Assert.Equal(0, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1").SelectedTabPageIndex);
                }
            });
        }

        // Clocks in task 9011, fills the required value and finishes the document on the last section.
        private static void FinishDocument(EventGeneric eg)
        {
            // The steps must run in this order: clocking in opens the document on its first
            // section, the required value must be set before next will advance, and the finish
            // button only exists on the last section.
            GridView tasks = UI.Field<GridView>(eg, "gridView1");
            Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
            FillHoursAndNext(eg);
            UI.Field<SimpleButton>(eg, "simpleButton9").PerformClick();
            UI.Pump();
        }

        // Fills the required value of the first section and moves on to the last one.
        private static void FillHoursAndNext(EventGeneric eg)
        {
            // Assumes the document page is showing its first section, where attribute 1 is the
            // required, still-empty value that blocks next.
            GridView doc = UI.Field<GridView>(eg, "gridView3");
            BaseEdit ed = Activate(doc, HandleOf(doc, "ID", 1), "colValue");
            ed.EditValue = "12";
            doc.UpdateCurrentRow();
            UI.Field<SimpleButton>(eg, "simpleButton11").PerformClick();
        }

        [Fact]
        public void FinishDocumentRollsUpTaskEventAndJobPicture()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    // Other tasks still open: document and task complete, the event stays in progress.
                    EventGeneric eg = Open(main);
                    // With no tile for the job and an equipment picture's file missing, finishing makes the tile.
                    var tiles = ((DevExpress.XtraBars.Docking2010.Views.WindowsUI.TileContainer)eg.M_Viewer.Container.Components[3]).Items;
                    // The job's tile, tagged "901", is removed from both the viewer's Tiles and
                    // the container's Items, so finishing has to create it again. First throws
                    // when the tile is missing.
                    eg.M_Viewer.Tiles.Remove(tiles.First(t => "901".Equals(t.Tag)));
                    tiles.Remove(tiles.First(t => "901".Equals(t.Tag)));
                    // The seeded equipment picture's file is removed, so finishing must cope with
                    // a missing image. File.Delete does not throw when the file is already gone.
                    System.IO.File.Delete(System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), "EQIMG1.jpg"));
                    FinishDocument(eg);
                    // Tasks 9012 and 9013 are still open, so only the document and task reach 8900
                    // and the event stays at 1000.
                    Assert.Equal("8900|8900|1000", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}");
                    Assert.Contains(eg.M_Viewer.Tiles, t => "901".Equals(t.Tag));
                    // simpleButton21 shows image 0 while the event is not complete and image 1
                    // once it is.
                    Assert.Equal(0, UI.Field<SimpleButton>(eg, "simpleButton21").ImageIndex);
                    Assert.Equal(0, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1").SelectedTabPageIndex);

                    // The last open task: the event completes and the complete-job picture shows.
                    UI.Sql("EJob.db", "UPDATE Event_Task SET Status = 8900 WHERE ID IN (9012, 9013); UPDATE Event_Task SET Status = 1 WHERE ID = 9011; UPDATE Document SET Status = 1 WHERE ID = 'D901'");
                    UI.Call(eg, "ShowModule", "901");
                    FinishDocument(eg);
                    // With no task left open, finishing the document also completes the event.
                    Assert.Equal(8900L, Db("SELECT Status FROM Event WHERE ID = 901"));
                    Assert.Equal(1, UI.Field<SimpleButton>(eg, "simpleButton21").ImageIndex);
                }
            });
        }

        [Fact]
        public void ReportPageShowsZoomsPagesPrintsExportsAndMailsThePack()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    // simpleButton22 opens the report on tab page 6. The report is named
                    // Job-DocumentPack and is filtered to event 901 through its selection formula.
                    UI.Field<SimpleButton>(eg, "simpleButton22").PerformClick();
                    var viewer = UI.Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(eg, "crystalReportViewer1");
                    Assert.Equal(6, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal("Job-DocumentPack", ((CrystalDecisions.CrystalReports.Engine.ReportDocument)viewer.ReportSource).Name);
                    Assert.Equal("{Event.ID}=901", viewer.SelectionFormula);
                    // Six zoom-in clicks take t_zoomindex from 0 to 6.
                    for (int i = 0; i < 6; i++) UI.Field<SimpleButton>(eg, "simpleButton27").PerformClick();
                    Assert.Equal(6, UI.Field<int>(eg, "t_zoomindex"));
                    // Nine zoom-out clicks from 6 would give -3, but the index stops at 0, so
                    // zooming out has a lower bound.
                    for (int i = 0; i < 9; i++) UI.Field<SimpleButton>(eg, "simpleButton28").PerformClick();
                    Assert.Equal(0, UI.Field<int>(eg, "t_zoomindex"));
                    // The four page-navigation buttons are all pressed on a one-page report, and
                    // the viewer's page box still reads "Page 1 of 1".
                    foreach (string b in new[] { "simpleButton29", "simpleButton30", "simpleButton31", "simpleButton32" })
                        UI.Field<SimpleButton>(eg, b).PerformClick();
                    Assert.Contains("Page 1 of 1", UI.All(viewer).OfType<TextBoxBase>().First().Text);
                    // No printer here: the stand-in records what it would print.
                    string printed = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PRINTER.log");
                    // The log is deleted first, so the text read afterwards can only come from
                    // this print.
                    System.IO.File.Delete(printed);
                    UI.Field<SimpleButton>(eg, "simpleButton23").PerformClick();
                    // The printed log has the report name, then one more line, then the selection
                    // formula, so printing uses the same report and filter as the viewer.
                    Assert.Matches(@"Report: Job-DocumentPack\r\n.*\r\nSelection formula: \{Event.ID\}=901", System.IO.File.ReadAllText(printed));
                    bool exportAsked = false;
                    // Any form shown while exporting is cancelled. The test checks only that a
                    // dialog was asked for.
                    UI.WhenShown<Form>(f => { exportAsked = true; f.DialogResult = DialogResult.Cancel; });
                    UI.Field<SimpleButton>(eg, "simpleButton33").PerformClick();
                    Assert.True(exportAsked);
                    // The pack is written to the app's Temp folder (here one with a space) and handed
                    // to the mail client found on PATH.
                    string outlook = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/OUTLOOK/bin"));
                    string log = System.IO.Path.Combine(outlook, "OUTLOOK.log");
                    System.IO.File.Delete(log);
                    string temp = (string)AppDomain.CurrentDomain.GetData("TempDirectory");
                    string pack = System.IO.Path.Combine(temp, "mail pack", "DocumentPack.pdf");
                    // The directory holding the mail client comes first on PATH, so that is the
                    // one the form starts.
                    Environment.SetEnvironmentVariable("PATH", outlook + ":" + Environment.GetEnvironmentVariable("PATH"));
                    // The pack is written into a folder whose name contains a space, which checks
                    // that the attachment path survives being passed to the mail client. The
                    // original TempDirectory is restored in finally even if the click throws.
                    AppDomain.CurrentDomain.SetData("TempDirectory", System.IO.Path.GetDirectoryName(pack));
                    try
                    {
                        UI.Field<SimpleButton>(eg, "simpleButton25").PerformClick();
                    }
                    finally
                    {
                        AppDomain.CurrentDomain.SetData("TempDirectory", temp);
                    }
                    // The mail client writes its log on its own schedule, so the test polls up to
                    // 50 times for the log before reading it.
                    for (int i = 0; i < 50 && !System.IO.File.Exists(log); i++) UI.Pump(100);
                    Assert.Contains("Job-DocumentPack", System.IO.File.ReadAllText(pack));
                    // The client must have received the exact pack path and its full size in
                    // bytes, which shows the file was finished before being handed over.
                    Assert.Contains($"attachment {pack} ({new System.IO.FileInfo(pack).Length} bytes)", System.IO.File.ReadAllText(log));
                    // A pack whose report can't be loaded is told, and the progress animation stops.
                    string reports = (string)AppDomain.CurrentDomain.GetData("ReportDirectory");
                    // ReportDirectory is pointed at the temp folder so the pack's report can't be
                    // loaded, and it is restored in finally.
                    AppDomain.CurrentDomain.SetData("ReportDirectory", temp);
                    Func<string> said = UI.AnswerMessage(DialogResult.OK);
                    try
                    {
                        UI.Field<SimpleButton>(eg, "simpleButton25").PerformClick();
                    }
                    finally
                    {
                        AppDomain.CurrentDomain.SetData("ReportDirectory", reports);
                    }
                    Assert.StartsWith("Report Error: An error occurred e-mailing", said());
                    // The progress label inside the viewer is hidden again after the failure.
                    Assert.False(UI.Field<Label>(viewer, "m_Progress").Visible);
                }
            });
        }

        [Fact]
        public void SidePanelShowsProcedureArticleHyperlinkAndLinkError()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView doc = UI.Field<GridView>(eg, "gridView3");
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    var panel = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(eg, "windowsUIButtonPanel3");
                    // Button 1 of the side panel expands the split container's second panel, which
                    // shows attribute 1's SOP text.
                    UI.Call(panel, "Press", 1);
                    SplitContainerControl split = UI.Field<SplitContainerControl>(eg, "splitContainerControl1");
                    Assert.False(split.Collapsed);
                    // The panel must be a usable size that lies inside the splitter: more than 100
                    // wide and ending within its width.
                    Assert.True(split.Panel2.Width > 100 && split.Panel2.Right <= split.Width);
                    Assert.Contains("hour meter", UI.Field<DevExpress.XtraRichEdit.RichEditControl>(eg, "SOP_Text").HtmlText);
                    // A hyperlink value is copied to the temp folder and shown in its viewer.
                    string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eg-manual.pdf");
                    System.IO.File.WriteAllText(pdf, "%PDF-1.4 manual");
                    // A PDF link value is copied into the app's TempDirectory and shown in viewer
                    // tab 2.
                    Link(UI.Field<RepositoryItem>(eg, "GHyperLinkEdit"), pdf);
                    Assert.Equal(2, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl3").SelectedTabPageIndex);
                    Assert.True(System.IO.File.Exists(System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("TempDirectory"), "eg-manual.pdf")));
                    string txt = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eg-notes.txt");
                    System.IO.File.WriteAllText(txt, "word notes");
                    // A .txt link opens in the rich-edit viewer on tab 4, whose parent page is
                    // titled "Word".
                    Link(UI.Field<RepositoryItem>(eg, "GHyperLinkEdit"), txt);
                    Assert.Equal(4, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl3").SelectedTabPageIndex);
                    Assert.Equal("Word", UI.Field<Control>(eg, "richEditControl3").Parent.Text);
                    // A knowledge-base article from the data server.
                    BaseEdit ed = Activate(doc, HandleOf(doc, "ID", 1), "colValue");
                    ed.EditValue = "12";
                    doc.UpdateCurrentRow();
                    UI.Field<SimpleButton>(eg, "simpleButton11").PerformClick();
                    // Attribute 15 has KB_Link 7, so focusing it loads article 7 from the data
                    // server: its subject goes to lab_Subject, its notes to richEditControl3, and
                    // viewer tab 1 is selected.
                    doc.FocusedRowHandle = HandleOf(doc, "ID", 15);
                    Assert.Equal("Steering check", UI.Field<LabelControl>(eg, "lab_Subject").Text);
                    Assert.Contains("lock to lock", UI.Field<DevExpress.XtraRichEdit.RichEditControl>(eg, "richEditControl3").HtmlText);
                    Assert.Equal(1, UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl3").SelectedTabPageIndex);
                    // The panel lies beside the checklist in landscape and below it in portrait.
                    main.WindowState = FormWindowState.Normal;
                    // A tall 600×900 window lays the split out vertically, and a wide 1100×700 one
                    // lays it out side by side. In both layouts the panel must fit inside the
                    // container.
                    main.Size = new System.Drawing.Size(600, 900);
                    UI.Pump(100);
                    Assert.False(split.Horizontal);
                    Assert.True(split.Panel2.Height > 100 && split.Panel2.Bottom <= split.Height);
                    main.Size = new System.Drawing.Size(1100, 700);
                    UI.Pump(100);
                    Assert.True(split.Horizontal);
                    Assert.True(split.Panel2.Width > 100 && split.Panel2.Right <= split.Width);
                    // With the server down: the panel says the knowledge base can't be reached.
                    m_Server.Stop();
                    try
                    {
                        // Focus moves to row 0 first so that focusing row 15 again is a real
                        // change and the article is fetched again.
                        doc.FocusedRowHandle = 0;
                        doc.FocusedRowHandle = HandleOf(doc, "ID", 15);
                        Assert.Contains("Unable to reach the Knowledge Base Server", UI.Field<DevExpress.XtraRichEdit.RichEditControl>(eg, "SOP_Text").HtmlText);
                    }
                    finally
                    {
                        m_Server.Start();
                    }
                }
            });
        }

        [Fact]
        public void PastJobAndIssueLinksAndEquipmentPictures()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    string job = null, issue = null;
                    // Both history grids list the seeded rows: job J77 and issue 55 for equipment
                    // EQ1.
                    Assert.Equal("J77/55", UI.Field<GridView>(eg, "gridView12").GetRowCellValue(0, "ID") + "/" + UI.Field<GridView>(eg, "gridView13").GetRowCellValue(0, "ID"));
                    UI.WhenShown<FRM_HJob>(f => { job = UI.Field<MemoEdit>(f, "memoEdit1").Text; f.Close(); });
                    // Each history link opens its viewer form. The form's memo text is captured
                    // and the form closed, so the seeded Reference and Subject can be checked.
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit5"), "J77");
                    UI.WhenShown<FRM_HViewIssue>(f => { issue = UI.Field<MemoEdit>(f, "memoEdit1").Text; f.Close(); });
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit7"), "55");
                    Assert.Contains("Old service", job);
                    Assert.Contains("Leaking hose", issue);
                    // The equipment's picture file shows in the layout view.
                    using (var bmp = new System.Drawing.Bitmap(20, 10))
                        bmp.Save(System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), "EQIMG1.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    var layout = UI.Field<DevExpress.XtraGrid.Views.Layout.LayoutView>(eg, "layoutView3");
                    Assert.IsAssignableFrom<System.Drawing.Image>(layout.GetRowCellValue(0, "Image"));
                }
            });
        }

        [Fact]
        public void SectionEditorsFollowTheirOwnRows()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    // A serial with a mask set, a check stored as "yes", and picture SIGV signed in both sections.
                    EventGeneric eg = Open(main);
                    // Attribute 4 gets lookup set Serial, whose value S-0 is used as a mask, and
                    // check attribute 10 gets the text "yes". Two General rows, 19 and 20, are
                    // added holding signatures SIGA and SIGV, and Checks row 18 also holds SIGV,
                    // so the same picture appears in both sections.
                    UI.Sql("EJob.db", @"UPDATE Document_Attribute SET LookUpSet = 'Serial' WHERE ID = 4; UPDATE Document_Attribute SET Value = 'yes' WHERE ID = 10;
UPDATE Document_Attribute SET Value = 'SIGV' WHERE ID = 18; INSERT INTO SYSTEM_LookupSet (LookupSet, Value, Description) VALUES ('Serial', 'S-0', 'true');
INSERT INTO Document_Attribute (Document_ID, ID, Section_Name, Section_Index, ""Index"", Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled) VALUES
 ('D901', 19, 'General', 1, 5, 'SignA', 'Sign A', 999, 'SIGA', 0, 0, 0), ('D901', 20, 'General', 1, 6, 'SignV', 'Sign V', 999, 'SIGV', 0, 0, 0)");
                    // One picture file per signature key is written to ImageDirectory before
                    // reloading, so both sections can load them.
                    foreach (string sig in new[] { "SIGA", "SIGV" })
                        using (var bmp = new System.Drawing.Bitmap(20, 10))
                            bmp.Save(System.IO.Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), sig + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    UI.Call(eg, "ShowModule", "901");
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView doc = UI.Field<GridView>(eg, "gridView3");
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    // Drawn while row 1 has the focus, the serial takes its own set's mask and the lookup list stays whole.
                    Assert.Equal("S-0", ((RepositoryItemTextEdit)Edit(doc, HandleOf(doc, "ID", 4), "colValue")).Mask.EditMask);
                    // Building that editor leaves the shared lookup view unfiltered.
                    Assert.Equal("", UI.Field<DS_Job>(eg, "DS_Job").SYSTEM_LookupSet.DefaultView.RowFilter);
                    FillHoursAndNext(eg);
                    // The check that can't be read as true/false leaves no data update open.
                    Edit(doc, HandleOf(doc, "ID", 10), "colValue");
                    Assert.Equal(0, typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetField("updateLock", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc));
                    // SIGV's item points at its picture of this section.
                    var sigv = UI.Field<RepositoryItemImageComboBox>(eg, "GSig").Items.First(i => "SIGV".Equals(i.Value));
                    // The SIGV item's ImageIndex must be the index of key SIGV in imageList1 after
                    // the section change, not an index kept from the first section.
                    Assert.Equal(UI.Field<ImageList>(eg, "imageList1").Images.IndexOfKey("SIGV"), sigv.ImageIndex);
                }
            });
        }

        [Fact]
        public void FailedSavesAreShown()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView doc = UI.Field<GridView>(eg, "gridView3");
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    // The document is clocked in and moved to its last section before the triggers
                    // are added, so every later update fails.
                    FillHoursAndNext(eg);
                    // One BEFORE UPDATE trigger per table aborts any update with 'disk full'.
                    // string.Concat joins the four CREATE statements into one batch.
                    UI.Sql("EJob.db", string.Concat(new[] { "Event", "Event_Task", "Document", "Document_Attribute" }.Select(t => $"CREATE TRIGGER Fail_{t} BEFORE UPDATE ON {t} BEGIN SELECT RAISE(ABORT, 'disk full'); END;")));
                    try
                    {
                        // Each failing action below is set up the same way: the next message box
                        // is answered OK, and its text is then checked for the matching error
                        // heading.
                        Func<string> said = UI.AnswerMessage(DialogResult.OK);
                        UI.Field<SimpleButton>(eg, "simpleButton9").PerformClick();
                        Assert.StartsWith("Document Error: An error occurred finishing", said());
                        said = UI.AnswerMessage(DialogResult.OK);
                        // Editing attribute 7's value fails on save and is reported as a save
                        // error.
                        Activate(doc, HandleOf(doc, "ID", 7), "colValue").EditValue = 3m;
                        doc.UpdateCurrentRow();
                        Assert.StartsWith("Save Error: An error occurred saving the document", said());
                        said = UI.AnswerMessage(DialogResult.OK);
                        // Returning to the task list saves the document and its pictures, and that
                        // save fails too.
                        UI.Call(UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(eg, "windowsUIButtonPanel3"), "Press", 0);
                        Assert.StartsWith("Save Error: An error occurred saving the document or its pictures", said());
                        said = UI.AnswerMessage(DialogResult.OK);
                        Press(Edit(tasks, HandleOf(tasks, "ID", 9013), "ColStart"), 0, 9013L);
                        Assert.StartsWith("Task Error: An error occurred clocking in", said());
                        said = UI.AnswerMessage(DialogResult.OK);
                        Press(Edit(tasks, HandleOf(tasks, "ID", 9013), "ColComplete"), 0, 9013L);
                        Assert.StartsWith("Task Error: An error occurred completing", said());
                        tasks.FocusedRowHandle = HandleOf(tasks, "ID", 9011);
                        Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit15"), "All");
                        said = UI.AnswerMessage(DialogResult.OK);
                        Press(UI.Field<RepositoryItem>(eg, "BTN_DOC"), 1, "D901");
                        Assert.StartsWith("Document Error: An error occurred changing the document", said());
                        // The statuses set by the clock-in before the triggers existed are
                        // untouched, so every failed step left the database unchanged.
                        Assert.Equal("1000|1000|1000", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}");
                    }
                    finally
                    {
                        // The triggers are dropped in finally; otherwise later tests could not
                        // update these tables.
                        UI.Sql("EJob.db", "DROP TRIGGER Fail_Event; DROP TRIGGER Fail_Event_Task; DROP TRIGGER Fail_Document; DROP TRIGGER Fail_Document_Attribute");
                    }
                }
            });
        }

        // Makes article 7 of the data server's store a file article (Word, video...) or, with 1, the sample again.
        private static void StoreArticle(int contentType, string fileName)
        {
            // Builds the two tables the data server stores for an article. The article columns are
            // all strings, while the attachment columns are typed long, long and string.
            DataSet ds = new DataSet();
            DataTable a = ds.Tables.Add("KNOWLEDGEBASE_Article");
            foreach (string c in new[] { "ID", "Content_Type", "Cat_Description", "Type_Description", "Subject", "Reference", "Published", "Notes" })
                a.Columns.Add(c);
            // The subject "Steering check" and the notes "lock to lock" are what the side-panel
            // tests look for. contentType picks how the form shows the article.
            a.Rows.Add("7", contentType.ToString(), "Hydraulics", "Procedure", "Steering check", "KB-7", "2025-03-04", "<p>Turn the wheel lock to lock</p>");
            DataTable f = ds.Tables.Add("KNOWLEDGEBASE_Article_Attachment");
            f.Columns.Add("ID", typeof(long));
            f.Columns.Add("Article_ID", typeof(long));
            f.Columns.Add("FileName", typeof(string));
            f.Rows.Add(1L, 7L, fileName);
            var client = new RalvaLio.DataServices.DataServicesClient();
            // The DataSet is stored under the EJob app's Guid with the arguments "test" and
            // "KB-Test". The client is closed straight after the single call.
            client.StoreData(Guid.Parse(EJob), "test", "KB-Test", ds);
            client.Close();
        }

        [Fact]
        public void ArticleWordAndVideoAttachmentsShowInTheirViewers()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    GridView doc = UI.Field<GridView>(eg, "gridView3");
                    Press(Edit(tasks, HandleOf(tasks, "ID", 9011), "ColStart"), 0, 9011L);
                    // Attribute 1 is filled and next is pressed, so the Checks section with
                    // attribute 15 (KB_Link 7) is showing.
                    BaseEdit ed = Activate(doc, HandleOf(doc, "ID", 1), "colValue");
                    ed.EditValue = "12";
                    doc.UpdateCurrentRow();
                    UI.Field<SimpleButton>(eg, "simpleButton11").PerformClick();
                    var viewers = UI.Field<DevExpress.XtraTab.XtraTabControl>(eg, "xtraTabControl3");
                    string word = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eg-article.txt");
                    System.IO.File.WriteAllText(word, "article in word");
                    try
                    {
                        // Content type 20 with a text file as attachment shows the article in
                        // viewer tab 4.
                        StoreArticle(20, word);
                        doc.FocusedRowHandle = HandleOf(doc, "ID", 15);
                        Assert.Equal(4, viewers.SelectedTabPageIndex);
                        StoreArticle(100, "http://127.0.0.1/steering.mp4");
                        // Focus moves away and back so that article 7 is fetched again after its
                        // content type changed to 100.
                        doc.FocusedRowHandle = 0;
                        doc.FocusedRowHandle = HandleOf(doc, "ID", 15);
                        // Content type 100 uses the media player on tab 6, and the attachment's
                        // file name becomes the player's URL.
                        Assert.Equal(6, viewers.SelectedTabPageIndex);
                        Assert.Equal("http://127.0.0.1/steering.mp4", UI.Field<AxWMPLib.AxWindowsMediaPlayer>(eg, "axWindowsMediaPlayer1").URL);
                    }
                    finally
                    {
                        // Runs even when an assertion fails, so the other tests read the sample
                        // article again.
                        StoreArticle(1, null);
                    }
                }
            });
        }
    }
}
