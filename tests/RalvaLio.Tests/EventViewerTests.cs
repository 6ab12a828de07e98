/*
 * Drives the EventViewer screen of the desktop program end to end through xUnit. Each test starts
 * the program, seeds the EPDI SQLite database with one event and opens that event from its Recent
 * tile. It then clicks painted grid cells or calls the viewer's private handlers by name through
 * the UI helpers. Results are read back from the viewer's DS_Event dataset and from fresh SQL
 * queries through Db, so each step is checked as far as the database. Open must come first in
 * every test, message boxes and dialog forms are answered by handlers registered with
 * UI.AnswerMessage and UI.WhenShown before the step that shows them, and Dispose deletes event 501
 * afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // EventViewer: an EPDI event opened from its Recent tile, its tasks, documents and checklist.
    //====================================================================================
    [Collection("Server")]
    public class EventViewerTests : IDisposable
    {
        /// <summary>
        /// The ServerFixture shared by the xUnit Server collection: every class in that collection
        /// gets the same instance, and their tests run one after another; one test here stops and
        /// restarts it.
        /// </summary>
        private readonly ServerFixture m_Server;

        public EventViewerTests(ServerFixture server)
        {
            m_Server = server;
        }

        // One event (501, equipment EQ1) with a task with two documents (601: D1, D2), a task
        // without documents (602), sections, an attribute of each DataType, lookups and parts.
        public const string Seed = @"
DELETE FROM Event WHERE ID = 501; DELETE FROM Event_Task; DELETE FROM Event_Task_Document; DELETE FROM Event_Task_Document_Section;
DELETE FROM Event_Task_Document_Attribute; DELETE FROM Event_Task_Document_Attribute_Image; DELETE FROM Event_Task_Stock; DELETE FROM Event_KB;
DELETE FROM Equipment; DELETE FROM Equipment_Image; DELETE FROM Equipment_Config; DELETE FROM Equipment_Job; DELETE FROM System_Model;
DELETE FROM SYSTEM_LookupSet; DELETE FROM SYSTEM_Task; DELETE FROM SYSTEM_Stock; DELETE FROM SYSTEM_Status; DELETE FROM SYSTEM_EventType;
INSERT INTO Event (ID, Subject, Status, Equipment_ID, Event_Type) VALUES (501, 'PDI 501', 1, 'EQ1', 1);
INSERT INTO Event_Task (ID, Event_ID, Task_ID, Description, Status) VALUES (601, 501, 1, 'Inspection', 1), (602, 501, 2, 'Wash', 1);
INSERT INTO Event_Task_Document (ID, Event_ID, Task_ID, Description, Status) VALUES ('D1', 501, 601, 'Checklist', 1), ('D2', 501, 601, 'Delivery', 1);
INSERT INTO Event_Task_Document_Section (Document_ID, Section_Name, Section_Index) VALUES ('D1', 'General', 1), ('D1', 'Checks', 2), ('D2', 'Sign off', 1);
INSERT INTO Event_Task_Document_Attribute (Document_ID, ID, Public_Description, Section_Name, Section_Index, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text) VALUES
 ('D1', 1, 'Serial', 'General', 1, 1, NULL, 1, 0, 1, NULL, NULL, '<b>Read the plate</b>'),
 ('D1', 2, 'Manual', 'General', 1, 5, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 3, 'Notes', 'General', 1, 10, 'short', 0, 0, 0, NULL, NULL, NULL),
 ('D1', 4, 'Delivered', 'General', 1, 20, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 5, 'Fixed', 'General', 1, 1, 'Locked', 0, 1, 0, NULL, NULL, NULL),
 ('D1', 10, 'Hours', 'Checks', 2, 30, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 11, 'Lights', 'Checks', 2, 40, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 12, 'Horn', 'Checks', 2, 41, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 13, 'Tyres', 'Checks', 2, 50, NULL, 0, 0, 0, 'TYRE', NULL, NULL),
 ('D1', 14, 'Brakes', 'Checks', 2, 60, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 15, 'Paint', 'Checks', 2, 61, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 16, 'Signature', 'Checks', 2, 999, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D2', 1, 'Handed over', 'Sign off', 1, 40, NULL, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Event_Task_Stock (ID, Event_ID, Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (701, 501, 601, 'OIL', 2, 0);
INSERT INTO Event_KB (Event_ID, Article_ID, Subject) VALUES (501, 1, 'Pre-delivery guide');
INSERT INTO Equipment (ID, Model, Description) VALUES ('EQ1', 'M1', 'Tractor');
INSERT INTO Equipment_Config (Equipment_ID, Name, Value) VALUES ('EQ1', 'Engine', 'Diesel');
INSERT INTO Equipment_Job (ID, Equipment_ID, Reference, Customer, Status) VALUES (801, 'EQ1', 'J801', 'Farm Ltd', 8900);
INSERT INTO System_Model (Model, Schematic) VALUES ('M1', 'M1.png');
INSERT INTO SYSTEM_LookupSet (LookupSet, Value, Description) VALUES ('TYRE', 'Good', 'Good'), ('TYRE', 'Worn', 'Worn'), ('COLOUR', 'Red', 'Red');
INSERT INTO SYSTEM_Task (ID, Description) VALUES (1, 'Inspection'), (2, 'Wash'), (3, 'Grease');
INSERT INTO SYSTEM_Stock (ID, Description) VALUES ('OIL', 'Engine oil');
INSERT INTO SYSTEM_Status (ID, Description) VALUES (1, 'New'), (1000, 'Started'), (1800, 'Paused'), (8900, 'Complete');
";

        // The program's start, the EPDI app with the seed, and the seeded event's Recent tile.
        public static EventViewer Open(out FRM_Main main, string extraSql = null)
        {
            // Three views are chained: the start screen, the EPDI app's tile view and the event
            // viewer. The seed is written only after the app's tile has been clicked once. The
            // view then steps back to its parent container and the tile is clicked again, so the
            // Recent tiles are built again after the seed and a PDI 501 tile exists to click.
            // extraSql runs in the same batch after the seed, so it can change seeded rows.
            main = StartTests.Start();
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.Sql("EPDI.db", Seed + (extraSql ?? string.Empty));
            WindowsUIView view = UI.Field<WindowsUIView>(main, "windowsUIView1");
            view.ActivateContainer(view.ActiveContentContainer.Parent);
            UI.Pump();
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.ClickTile(main, "PDI 501");
            UI.Pump();
            // Single throws when no EventViewer is open or when more than one is, so a viewer left
            // over from an earlier step fails the test here.
            return UI.All(main).OfType<EventViewer>().Single();
        }

        // Leaves no open seeded event behind for the other tests' Recent tiles.
        public void Dispose()
        {
            Cleanup();
        }

        public static void Cleanup()
        {
            // Only event 501 is deleted; the other seeded tables are emptied by the DELETE
            // statements at the head of the next Seed.
            UI.Run(() => UI.Sql("EPDI.db", "DELETE FROM Event WHERE ID = 501"));
        }

        /// <summary>
        /// Reads the viewer's non-public dataset field, so tests can change rows without the grids,
        /// as the report and parts tests do.
        /// </summary>
        public static DS_Event Data(EventViewer ev) => UI.Field<DS_Event>(ev, "DS_Event");

        public static object Db(string sql)
        {
            // Opens a separate connection to the same database file the program uses, found
            // through the AppDomain's DataDirectory value, so reads see only what the viewer has
            // written.
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EPDI.db")))
            {
                connection.Open();
                // ExecuteScalar gives the first column of the first row. SQLite integers come back
                // as long, hence expectations such as 1000L; NULL comes back as DBNull.Value, and
                // no row at all as null.
                return new Mono.Data.Sqlite.SqliteCommand(sql, connection).ExecuteScalar();
            }
        }

        // Presses a caption button of a button editor as the grid's cell does (sender: an editor holding the cell's value).
        public static void Press(EventViewer ev, string handler, RepositoryItemButtonEdit item, object value, string caption)
        {
            ButtonEdit editor = new ButtonEdit { EditValue = value };
            // First throws when the repository item has no button with that caption. The chosen
            // button travels in ButtonPressedEventArgs, so one handler serves several captions,
            // such as Start and Pause, or Edit, Hold and Open.
            UI.Call(ev, handler, editor, new ButtonPressedEventArgs(item.Buttons.First(b => b.Caption == caption)));
        }


        // Clicks a painted cell of a grid view (or the caption button in it) as the mouse does; gives the open editor.
        public static BaseEdit ClickCell(ColumnView view, int row, string columnName, string button = null)
        {
            // Refresh and a 200 ms pump make the view repaint first, so the Painted list read
            // below holds the cells' current bounds.
            view.GridControl.Refresh();
            UI.Pump(200);
            BindingFlags f = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            Func<object, string, object> get = (o, n) => o.GetType().GetProperty(n, f).GetValue(o);
            // Painted is a non-public list of the cells last drawn. A cell is matched by row
            // handle and by column Name, not field name, and First throws if that cell was not
            // drawn, for instance when its row is scrolled out of view.
            object cell = ((IEnumerable)typeof(ColumnView).GetField("Painted", f).GetValue(view)).Cast<object>()
                .First(c => (int)get(c, "Row") == row && ((DevExpress.XtraGrid.Columns.GridColumn)get(c, "Column")).Name == columnName);
            Rectangle r = (Rectangle)get(cell, "Bounds");
            // Without a button, the click lands 3 pixels inside the cell's left edge at
            // mid-height: a cell at (100, 40) sized 80 by 20 is clicked at (103, 50).
            Point p = new Point(r.X + 3, r.Y + r.Height / 2);
            if (button != null)
            {
                // Info.Buttons pairs each drawn button's rectangle (Key) with its EditorButton
                // (Value). A matching button at (150, 40) sized 20 by 20 is clicked at its centre,
                // (160, 50); if no caption matches, the left-edge point is kept.
                foreach (object kv in (IEnumerable)get(get(cell, "Info"), "Buttons"))
                {
                    if (((EditorButton)get(kv, "Value")).Caption == button)
                    {
                        Rectangle b = (Rectangle)get(kv, "Key");
                        p = new Point(b.X + b.Width / 2, b.Y + b.Height / 2);
                    }
                }
            }
            // SurfaceMouseDown is the view's own handler for a press on its surface. It is invoked
            // directly, so hit testing, focusing and opening the editor run as for a real click
            // without moving the cursor.
            typeof(ColumnView).GetMethod("SurfaceMouseDown", f).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            UI.Pump(100);
            // ActiveEditor is null when no editor opened, and the read-only Fixed row relies on
            // that.
            return (BaseEdit)typeof(ColumnView).GetProperty("ActiveEditor", f).GetValue(view);
        }

        // Starts task 601 with its row's Start button: its first document opens.
        public static void StartInspection(EventViewer ev)
        {
            // Row 0 is task 601, Inspection, the first seeded task; the caption picks the Start
            // button among the buttons of the ColStart cell.
            ClickCell(UI.Field<GridView>(ev, "gridView1"), 0, "ColStart", "Start");
        }

        /// <summary>
        /// gridView3 lists the attributes of the open document's current section, and its
        /// ViewCaption carries the section name.
        /// </summary>
        public static GridView Checklist(EventViewer ev) => UI.Field<GridView>(ev, "gridView3");

        public static int Row(GridView view, string description)
        {
            // Searches only the view's visible rows by Public_Description. First throws when none
            // matches, and the first of two equal descriptions wins.
            return Enumerable.Range(0, view.RowCount).First(i => (string)view.GetRowCellValue(i, "Public_Description") == description);
        }

        [Fact]
        public void OpeningAnEventShowsItsTasksAndTheClosedPicture()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    GridView tasks = UI.Field<GridView>(ev, "gridView1");
                    // Two rows, tasks 601 and 602 of event 501.
                    Assert.Equal(2, tasks.RowCount);
                    Assert.Equal("Inspection", tasks.GetRowCellValue(0, "Description"));
                    // The image index is 0 while the event's status is 1 (New). After the status
                    // is set to 8900 (Complete) and ShowModule reloads the event by its ID, the
                    // same button shows index 1.
                    Assert.Equal(0, UI.Field<SimpleButton>(ev, "simpleButton21").ImageIndex);
                    UI.Sql("EPDI.db", "UPDATE Event SET Status = 8900 WHERE ID = 501");
                    ev.ShowModule("501");
                    Assert.Equal(1, UI.Field<SimpleButton>(ev, "simpleButton21").ImageIndex);
                }
            });
        }

        [Fact]
        public void StartingATaskOpensItsFirstDocumentAndATaskWithoutDocumentsSwapsItsButtons()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    // Starting task 601 sets status 1000 (Started) on the task and on its event,
                    // then moves to tab page 2 with the first section of document D1.
                    StartInspection(ev);
                    Assert.Equal(1000L, Db("SELECT Status FROM Event_Task WHERE ID = 601"));
                    Assert.Equal(1000L, Db("SELECT Status FROM Event WHERE ID = 501"));
                    Assert.Equal(2, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal("General", Checklist(ev).ViewCaption);
                    // Five rows: Serial, Manual, Notes, Delivered and Fixed are D1's attributes in
                    // the General section; the Checks rows wait for their own section.
                    Assert.Equal(5, Checklist(ev).RowCount);
                    // One panel button per section of D1, in Section_Index order.
                    Assert.Equal(new[] { "General", "Checks" }, UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(ev, "windowsUIButtonPanel1").Buttons.Select(b => b.Properties.Caption));

                    RepositoryItemButtonEdit start = UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Start");
                    // Task 602 has no documents, so starting it opens no checklist and switches
                    // the row's buttons instead: button 0 (Start) hides, button 1 shows, and
                    // Complete becomes visible.
                    Press(ev, "BTN_Start_ButtonClick", start, "602", "Start");
                    Assert.Equal(1000L, Db("SELECT Status FROM Event_Task WHERE ID = 602"));
                    Assert.False(start.Buttons[0].Visible);
                    Assert.True(start.Buttons[1].Visible);
                    Assert.True(UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Complete").Buttons[0].Visible);

                    // Completing it from its row finishes no document and goes back to the task list.
                    Checklist(ev).GetDataRow(Row(Checklist(ev), "Serial"))["Value"] = "SN";
                    // The handler is registered before any box appears. The function it returns
                    // gives the text of the message that was answered, and it is read after the
                    // step that raised it.
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    Press(ev, "BTN_Complete_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Complete"), "602", "Complete");
                    // 8900 is Complete, and the viewer returns to tab page 0, the task list.
                    Assert.Equal(8900L, Db("SELECT Status FROM Event_Task WHERE ID = 602"));
                    Assert.Equal(0, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex);

                    // A task the database no longer holds: starting it is refused, and said so (the box answered above).
                    UI.Sql("EPDI.db", "DELETE FROM Event_Task WHERE ID = 602");
                    // Only the database row is gone; the dataset still lists 602, so the start is
                    // attempted and its failure reported.
                    Press(ev, "BTN_Start_ButtonClick", start, "602", "Start");
                    Assert.StartsWith("Tasks: An error occurred starting", refused());
                }
            });
        }

        [Fact]
        public void PausingCompletingAndContinuingTasks()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                // extraSql marks task 602 as already started, so its row can be completed without
                // being started here.
                EventViewer ev = Open(out main, "UPDATE Event_Task SET Status = 1000 WHERE ID = 602;");
                using (main)
                {
                    StartInspection(ev);
                    // Pause on the running task sets 1800 (Paused) on the task, on its open
                    // document D1 and on the event alike.
                    Press(ev, "BTN_Start_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Start"), "601", "Pause");
                    Assert.Equal(1800L, Db("SELECT Status FROM Event_Task WHERE ID = 601"));
                    Assert.Equal(1800L, Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D1'"));
                    Assert.Equal(1800L, Db("SELECT Status FROM Event WHERE ID = 501"));

                    // Task 602 can be completed while task 601 is paused.
                    Press(ev, "BTN_Complete_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Complete"), "602", "Complete");
                    Assert.Equal(8900L, Db("SELECT Status FROM Event_Task WHERE ID = 602"));

                    // From the task list, Continue resumes the paused task 601 and reopens D1 at
                    // its first section on tab page 2.
                    UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex = 0;
                    Press(ev, "BTN_Complete_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Complete"), "601", "Continue");
                    Assert.Equal(2, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal("General", Checklist(ev).ViewCaption);

                    // A task the database no longer holds: completing it is refused, and said so.
                    UI.Sql("EPDI.db", "DELETE FROM Event_Task WHERE ID = 602");
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    Press(ev, "BTN_Complete_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_Complete"), "602", "Complete");
                    Assert.StartsWith("Tasks: An error occurred completing", refused());
                }
            });
        }

        [Fact]
        public void ExpandingATaskShowsOpenDocumentsAllDocumentsAndParts()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                // D2 starts as complete, so the task's open documents (only D1) and all its
                // documents (D1 and D2) differ in count.
                EventViewer ev = Open(out main, "UPDATE Event_Task_Document SET Status = 8900 WHERE ID = 'D2';");
                using (main)
                {
                    GridView tasks = UI.Field<GridView>(ev, "gridView1");
                    // The link handlers are called with a null sender, so the task row they act on
                    // is set through focus first: row 0, task 601.
                    tasks.FocusedRowHandle = 0;
                    UI.Call(ev, "repositoryItemHyperLinkEdit13_OpenLink", null, new OpenLinkEventArgs("Open"));
                    // Detail view 0 of row 0 then holds only the open documents: one row, D1.
                    Assert.Equal(1, ((GridView)tasks.GetDetailView(0, 0)).RowCount);
                    UI.Call(ev, "repositoryItemHyperLinkEdit15_OpenLink", null, new OpenLinkEventArgs("Documents"));
                    Assert.Equal(2, ((GridView)tasks.GetDetailView(0, 0)).RowCount);
                    // Parts opens a second relation, detail index 1, which lists the task's stock
                    // row OIL.
                    UI.Call(ev, "repositoryItemHyperLinkEdit12_OpenLink", null, new OpenLinkEventArgs("Parts"));
                    Assert.Equal("OIL", ((GridView)tasks.GetDetailView(0, 1)).GetRowCellValue(0, "Stock_ID"));
                    tasks.CollapseAllDetails();
                    // After all details collapse, a double click on the task row expands it again.
                    UI.Call(ev, "gridView1_DoubleClick", tasks, EventArgs.Empty);
                    Assert.NotNull(tasks.GetDetailView(0, 0));
                }
            });
        }

        [Fact]
        public void DocumentRowButtonsEditHoldAndResume()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    GridView tasks = UI.Field<GridView>(ev, "gridView1");
                    // Expanding task 601 makes its document rows exist before the document buttons
                    // are pressed.
                    tasks.ExpandMasterRow(0);
                    RepositoryItemButtonEdit doc = UI.Field<RepositoryItemButtonEdit>(ev, "BTN_DOC");
                    // Edit on a document starts both the document and its task: D2 and task 601 go
                    // to 1000, and D2's only section, Sign off, is shown.
                    Press(ev, "BTN_DOC_ButtonClick", doc, "D2", "Edit");
                    Assert.Equal(1000L, Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D2'"));
                    Assert.Equal(1000L, Db("SELECT Status FROM Event_Task WHERE ID = 601"));
                    Assert.Equal("Sign off", Checklist(ev).ViewCaption);
                    // Hold pauses the document and, with it, the event: both go to 1800.
                    Press(ev, "BTN_DOC_ButtonClick", doc, "D2", "Hold");
                    Assert.Equal(1800L, Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D2'"));
                    Assert.Equal(1800L, Db("SELECT Status FROM Event WHERE ID = 501"));
                    UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex = 0;
                    // Open on D1 shows its first section.
                    Press(ev, "BTN_DOC_ButtonClick", doc, "D1", "Open");
                    Assert.Equal("General", Checklist(ev).ViewCaption);

                    // With D2's row deleted from the database, Edit fails to save the document
                    // status and reports it.
                    UI.Sql("EPDI.db", "DELETE FROM Event_Task_Document WHERE ID = 'D2'");
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    Press(ev, "BTN_DOC_ButtonClick", doc, "D2", "Edit");
                    Assert.StartsWith("Document Error: An error occurred saving the document status", refused());
                }
            });
        }

        [Fact]
        public void SectionsStepWithBackAndNextAndARequiredValueStopsTheStep()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    StartInspection(ev);
                    DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel sections = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(ev, "windowsUIButtonPanel1");
                    // Jumping to the Checks section while the required Serial is empty is refused.
                    // The caption stays General, and the grid's non-public errors dictionary holds
                    // the required-value message.
                    UI.Call(ev, "windowsUIButtonPanel1_ButtonClick", sections, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(sections.Buttons[1]));
                    Assert.Equal("General", Checklist(ev).ViewCaption);
                    IDictionary errors = (IDictionary)typeof(ColumnView).GetField("errors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Checklist(ev));
                    Assert.Contains("A value is required in this field", errors.Values.Cast<string>());

                    // With Serial filled, simpleButton4 steps forward to Checks, the last section,
                    // where simpleButton7, the button that finishes the document below, becomes
                    // visible.
                    Checklist(ev).GetDataRow(Row(Checklist(ev), "Serial"))["Value"] = "SN1";
                    UI.Call(ev, "simpleButton4_Click", null, EventArgs.Empty);
                    Assert.Equal("Checks", Checklist(ev).ViewCaption);
                    Assert.True(UI.Field<SimpleButton>(ev, "simpleButton7").Visible);

                    // A redraw (step 0) finds the checked section, the second here (the watchdog frees a spinning search).
                    bool spun = false;
                    // StepDoc(0) moves by zero sections and redraws the checked one. The timer
                    // fires once after five seconds: if the call is still running, it sets spun
                    // and checks button 0, so a loop waiting for a checked button can end and the
                    // assertion fails instead of hanging the run. Disposing the timer after a
                    // quick return stops it from firing.
                    using (new System.Threading.Timer(_ => { spun = true; try { sections.Buttons[0].Properties.Checked = true; } catch { } }, null, 5000, System.Threading.Timeout.Infinite))
                    {
                        UI.Call(ev, "StepDoc", 0);
                    }
                    Assert.False(spun);
                    Assert.Equal("Checks", Checklist(ev).ViewCaption);

                    // simpleButton5 steps back to General, and by then Serial's value SN1 is
                    // already in the database.
                    UI.Call(ev, "simpleButton5_Click", null, EventArgs.Empty);
                    Assert.Equal("General", Checklist(ev).ViewCaption);
                    Assert.Equal("SN1", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 1"));

                    // Finishing a document the database no longer holds is refused, and said so.
                    UI.Sql("EPDI.db", "DELETE FROM Event_Task_Document WHERE ID = 'D1'");
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    // simpleButton7 finishes the document; D1 is gone from the database, so the
                    // finish fails and is reported.
                    UI.Call(ev, "simpleButton7_Click", null, EventArgs.Empty);
                    Assert.StartsWith("Document Error: An error occurred finishing", refused());
                }
            });
        }

        [Fact]
        public void TheChecklistEditorsFollowTheDataTypeAndSaveEachChange()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                // Adds an Hour meter row whose lookup set HOURS holds the single value 000000,
                // which serves below as that row's input mask.
                EventViewer ev = Open(out main, "INSERT INTO Event_Task_Document_Attribute (Document_ID, ID, Public_Description, Section_Name, Section_Index, DataType, Required, ReadOnly, ImageEnabled, LookUpSet) " +
                    "VALUES ('D1', 6, 'Hour meter', 'General', 1, 1, 0, 0, 0, 'HOURS'); INSERT INTO SYSTEM_LookupSet (LookupSet, Value, Description) VALUES ('HOURS', '000000', 'False');");
                using (main)
                {
                    StartInspection(ev);
                    GridView list = Checklist(ev);
                    // The editor opened depends on the row: Delivered gets a date editor, the
                    // read-only Fixed row gets none, and Serial gets a text editor.
                    Assert.IsType<DateEdit>(ClickCell(list, Row(list, "Delivered"), "colValue"));
                    Assert.Null(ClickCell(list, Row(list, "Fixed"), "colValue"));
                    BaseEdit text = ClickCell(list, Row(list, "Serial"), "colValue");
                    Assert.IsType<TextEdit>(text);
                    // UpdateCurrentRow posts the edit, and the viewer writes it through at once,
                    // so the database already holds SN2.
                    text.EditValue = "SN2";
                    list.UpdateCurrentRow();
                    Assert.Equal("SN2", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 1"));

                    // The lookup set's mask "000000": letters are refused as typed, and a part-filled value is not saved.
                    Action<string> type = typed =>
                    {
                        // Each character goes to the editor's inner text box through
                        // Control.OnKeyPress, as a key press would, so the mask filters it.
                        BaseEdit masked = ClickCell(list, Row(list, "Hour meter"), "colValue");
                        foreach (char c in typed)
                        {
                            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(masked.Controls[0], new object[] { new KeyPressEventArgs(c) });
                        }
                        list.UpdateCurrentRow();
                    };
                    // With mask 000000 the letters are dropped. ab12x34 leaves 1234, four of six
                    // digits, so the value stays NULL; ab123456 leaves 123456, which fills the
                    // mask and is saved.
                    type("ab12x34");
                    Assert.Equal(DBNull.Value, Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 6"));
                    type("ab123456");
                    Assert.Equal("123456", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 6"));

                    // A row's mask is its own set's whichever row has focus, and the lookup list stays whole.
                    list.FocusedRowHandle = Row(list, "Serial");
                    // The editor is requested for the Hour meter row while Serial has focus, so
                    // the mask must come from the row being drawn rather than from the focused
                    // one.
                    CustomRowCellEditEventArgs meter = new CustomRowCellEditEventArgs(Row(list, "Hour meter"), list.Columns["Value"], null, null);
                    UI.Call(ev, "gridView3_CustomRowCellEdit", list, meter);
                    Assert.Equal("000000", ((RepositoryItemTextEdit)meter.RepositoryItem).Mask.EditMask);
                    // Four lookup rows: two TYRE, one COLOUR and one HOURS; picking the mask left
                    // no filter on the table's default view.
                    Assert.Equal(4, Data(ev).SYSTEM_LookupSet.DefaultView.Count);

                    // Double clicking the memo cell opens a text form. The registered handler
                    // fills it and presses OK, and the text reaches the database.
                    UI.WhenShown<FRM_TextEdit>(f => { f.richEditControl1.Text = "long text"; f.buttonOK.PerformClick(); });
                    BaseEdit memo = ClickCell(list, Row(list, "Notes"), "colValue");
                    UI.Call(ev, "GMemoEdit_DoubleClick", memo, EventArgs.Empty);
                    Assert.Equal("long text", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 3"));

                    // Next moves to the Checks section, which holds the remaining editors.
                    UI.Call(ev, "simpleButton4_Click", null, EventArgs.Empty);
                    Assert.IsType<CalcEdit>(ClickCell(list, Row(list, "Hours"), "colValue"));
                    // The Brakes and Paint cells carry captioned buttons, and clicking one stores
                    // its caption as the value: No and Repair here.
                    ClickCell(list, Row(list, "Brakes"), "colValue", "No");
                    Assert.Equal("No", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 14"));
                    ClickCell(list, Row(list, "Paint"), "colValue", "Repair");
                    Assert.Equal("Repair", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 15"));
                    // A plain click on the Horn cell stores True without anything being typed.
                    ClickCell(list, Row(list, "Horn"), "colValue");
                    Assert.Equal("True", Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 12"));

                    BaseEdit lookup = ClickCell(list, Row(list, "Tyres"), "colValue");
                    Assert.IsType<LookUpEdit>(lookup);
                    // Opening the Tyres lookup filters the shared lookup table to its TYRE set,
                    // two rows; closing it restores all four.
                    UI.Call(ev, "GLookUpEdit_QueryPopUp", lookup, new System.ComponentModel.CancelEventArgs());
                    Assert.Equal(2, Data(ev).SYSTEM_LookupSet.DefaultView.Count);
                    UI.Call(ev, "GLookUpEdit_CloseUp", lookup, new CloseUpEventArgs(null, false));
                    Assert.Equal(4, Data(ev).SYSTEM_LookupSet.DefaultView.Count);

                    // A change to a row the database no longer holds is refused, and said so.
                    UI.Sql("EPDI.db", "DELETE FROM Event_Task_Document_Attribute WHERE ID = 12");
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    // Attribute 12, Horn, was deleted from the database, so saving the click fails
                    // and is reported.
                    ClickCell(list, Row(list, "Horn"), "colValue");
                    Assert.StartsWith("Save Error: An error occurred saving the document", refused());
                }
            });
        }

        [Fact]
        public void APhotoOrSignatureForAnAttributeAndTheEquipmentGallery()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    StartInspection(ev);
                    GridView list = Checklist(ev);
                    UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(f => { f.textComment.Text = "plate"; f.buttonOK.PerformClick(); });
                    // Serial has ImageEnabled set, so its CAMCOL cell carries a Photo button. With
                    // no picture yet, the picture form opens, and its comment plate is saved with
                    // the new image row.
                    ClickCell(list, Row(list, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    Assert.Equal("plate", Db("SELECT Comments FROM Event_Task_Document_Attribute_Image WHERE Document_ID = 'D1' AND Attribute_ID = 1"));

                    // Its gallery: a tag edit alone, then a delete alone, is saved. (The one error box answered
                    // here is the equipment gallery's, at the end.)
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    // Now that a picture exists, Photo opens the gallery. Checking Edit on the
                    // first picture and closing reopens the picture form, whose new comment
                    // replaces the old one.
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f =>
                    {
                        UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p => { p.textComment.Text = "plate 2"; p.buttonOK.PerformClick(); });
                        f.EditChecks[0].Checked = true;
                        f.buttonClose.PerformClick();
                    });
                    ClickCell(list, Row(list, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    Assert.Equal("plate 2", Db("SELECT Comments FROM Event_Task_Document_Attribute_Image WHERE Document_ID = 'D1' AND Attribute_ID = 1"));
                    // Checking only Delete and closing removes the only picture, so no image rows
                    // remain for D1.
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.buttonClose.PerformClick(); });
                    ClickCell(list, Row(list, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    Assert.Equal(0L, Db("SELECT COUNT(*) FROM Event_Task_Document_Attribute_Image WHERE Document_ID = 'D1'"));

                    // Serial is required, so it is filled before Next moves on to Checks, where
                    // the Signature row shows a Sign button.
                    list.GetDataRow(Row(list, "Serial"))["Value"] = "SN";
                    UI.Call(ev, "simpleButton4_Click", null, EventArgs.Empty);
                    UI.WhenShown<FRM_Signature>(f => { f.sketchPad1.DrawLine(new Point(10, 10), new Point(200, 100)); f.buttonOK.PerformClick(); });
                    ClickCell(list, Row(list, "Signature"), "CAMCOL", "Sign");
                    UI.Pump();
                    // The attribute's value names the signature image, which is saved as that name
                    // plus .jpg in the ImageDirectory folder.
                    string sig = (string)Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 16");
                    Assert.True(File.Exists(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), sig + ".jpg")));
                    // Back and on again: the signature is listed once.
                    UI.Call(ev, "simpleButton5_Click", null, EventArgs.Empty);
                    UI.Call(ev, "simpleButton4_Click", null, EventArgs.Empty);
                    Assert.Single(UI.Field<RepositoryItemImageComboBox>(ev, "GSig").Items);

                    // The equipment gallery: a new picture, then a delete alone is saved.
                    DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel panel = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(ev, "windowsUIButtonPanel3");
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f =>
                    {
                        UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p => { p.textComment.Text = "front"; p.buttonOK.PerformClick(); });
                        f.buttonNew.PerformClick();
                    });
                    // Panel button 1 opens the equipment gallery for EQ1. New there opens the
                    // picture form, and the picture is saved with its comment front.
                    UI.Call(ev, "windowsUIButtonPanel3_ButtonClick", panel, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(panel.Buttons[1]));
                    Assert.Equal(1L, Db("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'EQ1' AND Comments = 'front'"));
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.buttonClose.PerformClick(); });
                    UI.Call(ev, "windowsUIButtonPanel3_ButtonClick", panel, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(panel.Buttons[1]));
                    Assert.Equal(0L, Db("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'EQ1'"));
                    // Deleting a picture the database no longer holds is refused, and said so.
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f =>
                    {
                        UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p => p.buttonOK.PerformClick());
                        f.buttonNew.PerformClick();
                    });
                    // A second picture, without a comment, gives the gallery something to delete
                    // once the Equipment_Image rows are gone. The box this raises is the one
                    // registered before the signature steps.
                    UI.Call(ev, "windowsUIButtonPanel3_ButtonClick", panel, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(panel.Buttons[1]));
                    UI.Sql("EPDI.db", "DELETE FROM Equipment_Image");
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(f => { f.DeleteChecks[0].Checked = true; f.buttonClose.PerformClick(); });
                    UI.Call(ev, "windowsUIButtonPanel3_ButtonClick", panel, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(panel.Buttons[1]));
                    Assert.StartsWith("Picture Error: An error occurred saving images", refused());

                    // Panel button 0 goes back to the task list, tab page 0.
                    UI.Call(ev, "windowsUIButtonPanel3_ButtonClick", panel, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(panel.Buttons[0]));
                    Assert.Equal(0, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex);
                }
            });
        }

        [Fact]
        public void FinishingTheLastDocumentsRollsUpAndActivatesTheEventsTile()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                // Task 602 and document D2 start as complete and Serial is filled, so D1 is the
                // event's last open document.
                EventViewer ev = Open(out main, "UPDATE Event_Task SET Status = 8900 WHERE ID = 602; UPDATE Event_Task_Document SET Status = 8900 WHERE ID = 'D2';" +
                    "UPDATE Event_Task_Document_Attribute SET Value = 'SN' WHERE ID = 1;");
                using (main)
                {
                    StartInspection(ev);
                    UI.Call(ev, "simpleButton4_Click", null, EventArgs.Empty);
                    // Next, then Finish, completes D1, and the completion rolls up to task 601 and
                    // to event 501, all at 8900.
                    UI.Call(ev, "simpleButton7_Click", null, EventArgs.Empty);
                    UI.Pump();
                    Assert.Equal(8900L, Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D1'"));
                    Assert.Equal(8900L, Db("SELECT Status FROM Event_Task WHERE ID = 601"));
                    Assert.Equal(8900L, Db("SELECT Status FROM Event WHERE ID = 501"));
                    // The main window's view then shows a tile container rather than the event
                    // viewer.
                    Assert.IsType<TileContainer>(UI.Field<WindowsUIView>(main, "windowsUIView1").ActiveContentContainer);
                }
            });
        }

        [Fact]
        public void CompletingTheJobAsksFirst()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    // Answering No to the Complete Job question leaves the event at status 1.
                    Func<string> no = UI.AnswerMessage(DialogResult.No);
                    UI.Call(ev, "simpleButton21_Click", null, EventArgs.Empty);
                    Assert.StartsWith("Complete Job", no());
                    Assert.Equal(1L, Db("SELECT Status FROM Event WHERE ID = 501"));
                    // The text returned for the Yes answer is not needed; the pump lets the
                    // completion finish before the status is read.
                    UI.AnswerMessage(DialogResult.Yes);
                    UI.Call(ev, "simpleButton21_Click", null, EventArgs.Empty);
                    UI.Pump();
                    Assert.Equal(8900L, Db("SELECT Status FROM Event WHERE ID = 501"));
                }
            });
        }

        [Fact]
        public void AddingATaskPlanningPartsAndTheRefreshTimer()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    // The refresh timer runs from the opening: a task added by hand shows on a tick.
                    Timer refresh = UI.Field<Timer>(ev, "timer3");
                    // A 100 ms interval gives the 500 ms pump several ticks, and the interval is
                    // set back to 30000 ms afterwards.
                    refresh.Interval = 100;
                    UI.Sql("EPDI.db", "INSERT INTO Event_Task (ID, Event_ID, Task_ID, Description, Status) VALUES (603, 501, 9, 'Oil change', 1)");
                    UI.Pump(500);
                    refresh.Interval = 30000;
                    // Task 603 was written straight to the database, so finding it in the dataset
                    // shows that a tick reloaded the tasks.
                    Assert.NotNull(Data(ev).Event_Task.FindByID(603));

                    // The add-task form's handler focuses its first row and confirms. The task
                    // added is Grease, and the task grid then holds four rows: 601, 602, 603 and
                    // Grease.
                    UI.WhenShown<FRM_AddTask>(f => { UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0; UI.Field<SimpleButton>(f, "simpleButton1").PerformClick(); });
                    DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel add = UI.Field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(ev, "windowsUIButtonPanel2");
                    UI.Call(ev, "windowsUIButtonPanel2_ButtonClick", add, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(add.Buttons[0]));
                    Assert.Equal(4, UI.Field<GridView>(ev, "gridView1").RowCount);
                    Assert.Equal(1L, Db("SELECT COUNT(*) FROM Event_Task WHERE Event_ID = 501 AND Description = 'Grease'"));

                    // Unchecking the planning form's first item and pressing OK removes the Grease
                    // task from the event.
                    UI.WhenShown<FRM_EPDI_SetPlanning>(f => { CheckedListBox l = UI.Field<CheckedListBox>(f, "checkedListBox1"); l.SetItemChecked(0, false); UI.Field<Button>(f, "buttonOK").PerformClick(); });
                    UI.Call(ev, "simpleButton15_Click", null, EventArgs.Empty);
                    Assert.Equal(0L, Db("SELECT COUNT(*) FROM Event_Task WHERE Event_ID = 501 AND Description = 'Grease'"));

                    Data(ev).Event_Task_Stock.Rows[0]["Quantity_Used"] = 2m;
                    UI.Call(ev, "gridView11_RowUpdated", null, null);
                    Assert.Equal(2.0, Convert.ToDouble(Db("SELECT Quantity_Used FROM Event_Task_Stock WHERE ID = 701")));
                }
            });
        }

        //================================================================================
        // Side panel, viewers, other tabs and the PDI report
        //================================================================================
        const string KbRows = "INSERT INTO Event_Task_Document_Attribute (Document_ID, ID, Public_Description, Section_Name, Section_Index, DataType, Required, ReadOnly, ImageEnabled, KB_LINK) VALUES " +
            "('D2', 21, 'Summary', 'Sign off', 1, 1, 0, 0, 0, '1'), ('D2', 22, 'Torque', 'Sign off', 1, 1, 0, 0, 0, '2'), ('D2', 23, 'Letter', 'Sign off', 1, 1, 0, 0, 0, '3'), ('D2', 24, 'Video', 'Sign off', 1, 1, 0, 0, 0, '4');";

        [Fact]
        public void TheSidePanelShowsProcedureTextAndEachKindOfArticle()
        {
            // The PDF and RTF article files are written before the viewer opens.
            Directory.CreateDirectory("/tmp/ralvalio-kb");
            File.WriteAllText("/tmp/ralvalio-kb/torque.pdf", "%PDF-1.4 /Type /Page torque");
            File.WriteAllText("/tmp/ralvalio-kb/delivery.rtf", @"{\rtf1 Delivery letter}");
            UI.Run(() =>
            {
                FRM_Main main;
                // KbRows adds four Sign off attributes to D2 whose KB_LINK values name articles 1
                // to 4.
                EventViewer ev = Open(out main, KbRows);
                using (main)
                {
                    StartInspection(ev);
                    // The procedure button of the row that has focus already.
                    GridView list = Checklist(ev);
                    // The ? button in the SOPCOL cell of the row that already has focus loads that
                    // row's SOP_Text into the side panel's rich text control.
                    ClickCell(list, Row(list, "Serial"), "SOPCOL", "?");
                    DevExpress.XtraTab.XtraTabControl side = UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl3");
                    Assert.Contains("Read the plate", UI.Field<DevExpress.XtraRichEdit.RichEditControl>(ev, "SOP_Text").HtmlText);

                    UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex = 0;
                    Press(ev, "BTN_DOC_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_DOC"), "D2", "Open");
                    // After SOPLink_ButtonClick, each focus change to a row with a KB_LINK selects
                    // a side tab page: pages 1, 2, 4 and 6 for articles 1 to 4.
                    UI.Call(ev, "SOPLink_ButtonClick", null, null);
                    list.FocusedRowHandle = Row(list, "Summary");
                    Assert.Equal(1, side.SelectedTabPageIndex);
                    Assert.Equal("Tyre pressures", UI.Field<LabelControl>(ev, "lab_Subject").Text);
                    list.FocusedRowHandle = Row(list, "Torque");
                    Assert.Equal(2, side.SelectedTabPageIndex);
                    list.FocusedRowHandle = Row(list, "Letter");
                    Assert.Equal(4, side.SelectedTabPageIndex);
                    list.FocusedRowHandle = Row(list, "Video");
                    Assert.Equal(6, side.SelectedTabPageIndex);
                    // The last article also sets the media player's URL.
                    Assert.Equal("http://127.0.0.1/kb/hitching.mp4", UI.Field<AxWMPLib.AxWindowsMediaPlayer>(ev, "axWindowsMediaPlayer1").URL);
                }
            });
        }

        [Fact]
        public void WithTheServerDownAnArticleLinkSaysTheServerIsUnreachable()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main, KbRows);
                using (main)
                {
                    UI.Field<GridView>(ev, "gridView1").ExpandMasterRow(0);
                    // Edit opens D2, whose Sign off section holds the KbRows attributes.
                    Press(ev, "BTN_DOC_ButtonClick", UI.Field<RepositoryItemButtonEdit>(ev, "BTN_DOC"), "D2", "Edit");
                    UI.Call(ev, "SOPLink_ButtonClick", null, null);
                    // The server is stopped only after the link is set up, and it is restarted in
                    // finally, so the rest of the collection has it even when the assertion fails.
                    m_Server.Stop();
                    try
                    {
                        GridView list = Checklist(ev);
                        list.FocusedRowHandle = Row(list, "Summary");
                        Assert.Contains("Unable to reach the Knowledge Base Server", UI.Field<DevExpress.XtraRichEdit.RichEditControl>(ev, "SOP_Text").HtmlText);
                    }
                    finally
                    {
                        m_Server.Start();
                    }
                }
            });
        }

        [Fact]
        public void AHyperlinkValueOpensACopyInTheViewerForItsType()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    string file = Path.Combine(Path.GetTempPath(), "manual-501.pdf");
                    File.WriteAllText(file, "%PDF-1.4 /Type /Page manual");
                    // The link handler copies the file into the TempDirectory folder under its own
                    // name, opens the copy on side tab page 2 and expands the split container.
                    UI.Call(ev, "GHyperLinkEdit_OpenLink", null, new OpenLinkEventArgs(file));
                    Assert.True(File.Exists(Path.Combine((string)AppDomain.CurrentDomain.GetData("TempDirectory"), "manual-501.pdf")));
                    Assert.Equal(2, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl3").SelectedTabPageIndex);
                    Assert.False(UI.Field<SplitContainerControl>(ev, "splitContainerControl1").Collapsed);
                }
            });
        }

        [Fact]
        public void TheImagesTrackUnitHistoryAndKnowledgeBaseTabs()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schematic"));
                    // A 20 by 10 bitmap is saved under model M1's Schematic value; the schematic
                    // button loads it, so the width read back is 20.
                    new Bitmap(20, 10).Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schematic", "M1.png"));
                    UI.Call(ev, "simpleButton2_Click", null, EventArgs.Empty);
                    Assert.Equal(20, UI.Field<PictureEdit>(ev, "pictureEdit1").Image.Width);

                    // A settings file with Track User on makes the track button check checkEdit1.
                    // The file is deleted right after, so other tests start without it.
                    File.WriteAllText(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "settings.config"), "Track User = true");
                    UI.Call(ev, "simpleButton1_Click", null, EventArgs.Empty);
                    Assert.Equal(true, UI.Field<CheckEdit>(ev, "checkEdit1").EditValue);
                    File.Delete(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "settings.config"));

                    // The unit history button fills three grids from the seed: EQ1's job J801, the
                    // event PDI 501 and the Engine config value Diesel.
                    UI.Call(ev, "simpleButton3_Click", null, EventArgs.Empty);
                    Assert.Equal("J801", UI.Field<GridView>(ev, "gridView5").GetRowCellValue(0, "Reference"));
                    Assert.Equal("PDI 501", UI.Field<GridView>(ev, "gridView6").GetRowCellValue(0, "Subject"));
                    Assert.Equal("Diesel", UI.Field<GridView>(ev, "gridView8").GetRowCellValue(0, "Value"));
                    // The knowledge base button lists the event's single Event_KB row.
                    UI.Call(ev, "simpleButton13_Click", null, EventArgs.Empty);
                    Assert.Equal(1, UI.Field<DevExpress.XtraGrid.Views.Layout.LayoutView>(ev, "layoutView2").RowCount);
                }
            });
        }

        [Fact]
        public void ThePdiReportPrintsOnlyWhenEveryDocumentIsApproved()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    Func<string> refused = UI.AnswerMessage(DialogResult.OK);
                    // With the documents still at status 1, the report is refused and a message is
                    // shown.
                    UI.Call(ev, "simpleButton22_Click", null, EventArgs.Empty);
                    Assert.StartsWith("Report Server: Some of the documents", refused());

                    // Only the dataset rows are set to 8999, not the database, so the report check
                    // reads the viewer's in-memory documents.
                    foreach (DataRow doc in Data(ev).Event_Task_Document.Rows)
                    {
                        doc["Status"] = 8999;
                    }
                    UI.Call(ev, "simpleButton22_Click", null, EventArgs.Empty);
                    CrystalDecisions.Windows.Forms.CrystalReportViewer viewer = UI.Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(ev, "crystalReportViewer1");
                    // The report opens on tab page 10, with a selection formula that limits it to
                    // event 501.
                    Assert.Equal(10, UI.Field<DevExpress.XtraTab.XtraTabControl>(ev, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal("{Event.ID}=501", viewer.SelectionFormula);
                    Assert.Equal("PDI-Report", ((CrystalDecisions.CrystalReports.Engine.ReportDocument)viewer.ReportSource).Name);
                }
            });
        }
    }
}
