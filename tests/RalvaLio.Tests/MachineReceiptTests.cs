/*
 * Runs the machine receipt wizard end to end through its real forms inside UI.Run. Private
 * controls and grid internals are reached by reflection, and what each step stored is checked with
 * direct SQLite queries on EPDI.db. The helpers build on each other: Open reaches the wizard
 * through two tiles, Search picks a receipt type and submits a serial, Generate focuses the first
 * match and creates the receipt, Checklist skips to the checklist page, and ReadyToSubmit combines
 * them. Dialogs and message boxes are answered by handlers registered with UI.WhenShown or
 * UI.AnswerMessage before the click that opens them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // MachineReceipt: the EPDI receipt wizard, from the app's "Machine Receipt" tile.
    //====================================================================================
    [Collection("Server")]
    public class MachineReceiptTests : IDisposable
    {
        /// <summary>
        /// The shared server fixture of the "Server" collection. xUnit runs a collection's tests
        /// one at a time, so the server-down test can stop and restart it without another test
        /// seeing the outage.
        /// </summary>
        private readonly ServerFixture m_Server;

        public MachineReceiptTests(ServerFixture server)
        {
            m_Server = server;
        }

        // The receipts the tests made leave no open events (Recent tiles) for other tests.
        public void Dispose()
        {
            // The pattern covers every serial used here (MR-1001, MR-1002, MR-2001).
            // Equipment_Image rows are not deleted, which is why the gallery test counts photos
            // relative to a starting value.
            UI.Run(() => UI.Sql("EPDI.db", "DELETE FROM Event WHERE Equipment_ID LIKE 'MR-%'"));
        }

        /// <summary>
        /// The group tile is clicked first and then the wizard tile, with a pump after each so the
        /// container is active before the next click. Single throws if no wizard or more than one
        /// wizard is open, so a test opens it only once per main form.
        /// </summary>
        private static MachineReceipt Open(FRM_Main main)
        {
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.ClickTile(main, "Machine Receipt");
            UI.Pump();
            return UI.All(main).OfType<MachineReceipt>().Single();
        }

        private static T F<T>(MachineReceipt mr, string name)
        {
            return UI.Field<T>(mr, name);
        }

        /// <summary>
        /// The short pump after PerformClick lets posted work from the click handlers finish before
        /// the caller asserts.
        /// </summary>
        private static void Click(MachineReceipt mr, string button)
        {
            F<SimpleButton>(mr, button).PerformClick();
            UI.Pump(100);
        }

        // Receipt type (first in the list), then the serial search through Enter.
        private static GridView Search(MachineReceipt mr, string serial)
        {
            // "NEW" is selected, and simpleButton1 then moves the wizard from tab 0 to the search
            // tab 1, as the first test asserts.
            F<ImageListBoxControl>(mr, "ReceiptType").SelectedValue = "NEW";
            Click(mr, "simpleButton1");
            TextEdit box = F<TextEdit>(mr, "SerialSearch");
            box.Text = serial;
            // Control.OnKeyPress is protected, so a carriage-return key press is raised through
            // reflection to run the search the way the Enter key does.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            UI.Pump(100);
            return F<GridView>(mr, "gridView2");
        }

        private static MachineReceipt Generate(FRM_Main main, string serial)
        {
            MachineReceipt mr = Open(main);
            GridView machines = Search(mr, serial);
            // Generate always takes row 0, so the serial passed must list the wanted machine
            // first.
            machines.FocusedRowHandle = 0;
            // simpleButton3 creates the receipt, which moves to tab 2 and writes the Event rows
            // that GenerateMovesOnAndSavesTheReceiptEvent checks.
            Click(mr, "simpleButton3");
            return mr;
        }

        private static object Scalar(string sql)
        {
            // Each call opens its own connection to EPDI.db in the AppDomain's DataDirectory.
            // Integers and counts come back as long, which is why the assertions compare with 1L,
            // 6L and so on.
            using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EPDI.db")))
            {
                c.Open();
                return new Mono.Data.Sqlite.SqliteCommand(sql, c).ExecuteScalar();
            }
        }

        private static void Photo(MachineReceipt mr, string button, string comment)
        {
            // The picture handler is registered before the click, so it fills the comment and
            // presses OK as soon as the dialog appears.
            UI.WhenShown<FRM_Picture>(f => { f.textComment.Text = comment; f.buttonOK.PerformClick(); });
            Click(mr, button);
        }

        // A mouse click on a checklist cell (on the button with the caption, if given), as the grid gets it.
        private static void ClickCell(GridView view, int row, string field, string caption = null)
        {
            // Surface is the grid's internal drawing control. Refreshing it makes the painted
            // cells hold bounds for the current layout before they are searched.
            Control surface = (Control)typeof(DevExpress.XtraGrid.Views.Base.BaseView).GetProperty("Surface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            surface.Refresh();
            // First throws if the cell for this row and field was not among the painted ones, for
            // example a row scrolled out of view.
            object cell = ((IEnumerable)UI.Field<object>(view, "Painted")).Cast<object>().First(c => (int)Prop(c, "Row") == row && ((DevExpress.XtraGrid.Columns.GridColumn)Prop(c, "Column")).FieldName == field);
            Rectangle r = (Rectangle)Prop(cell, "Bounds");
            if (caption != null)
            {
                IEnumerable buttons = (IEnumerable)Prop(Prop(cell, "Info"), "Buttons");
                // The cell's Buttons are entries whose Key is a rectangle and whose Value is an
                // EditorButton. The rectangle of the button with the matching caption is chosen,
                // so "Fail" on a Pass/Fail/N/A cell gives the Fail button's area.
                r = buttons.Cast<object>().Select(b => (Rectangle)Prop(b, "Key")).First(k => buttons.Cast<object>().Any(b => (Rectangle)Prop(b, "Key") == k && ((DevExpress.XtraEditors.Controls.EditorButton)Prop(b, "Value")).Caption == caption));
            }
            // The click goes to the centre of the area. For example, a rectangle at (100, 20)
            // sized 80 by 18 gives the point (140, 29).
            Point p = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
            // SurfaceMouseDown is called directly with a single left press at that point, so the
            // grid does its own hit test as for a real click.
            view.GetType().GetMethod("SurfaceMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            UI.Pump(100);
        }

        private static object Prop(object o, string name)
        {
            // Public and non-public instance properties are both found. If no property has that
            // name, GetProperty returns null and the call throws.
            return o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void SearchListsMatchingMachinesAndNoneForAnUnknownSerial()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Open(main);
                    Assert.Equal(0, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    GridView machines = Search(mr, "MR-10");
                    Assert.Equal(1, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    // "MR-10" must list both seeded MR-10xx machines in exactly this order,
                    // because the array comparison is order sensitive.
                    Assert.Equal(new[] { "MR-1001", "MR-1002" }, Enumerable.Range(0, machines.RowCount).Select(i => machines.GetRowCellValue(i, "ID").ToString()));

                    F<TextEdit>(mr, "SerialSearch").Text = "XX-9";
                    // simpleButton2 reruns the search on the current text without a key press. The
                    // same view object then holds zero rows.
                    Click(mr, "simpleButton2");
                    Assert.Equal(0, machines.RowCount);
                }
            });
        }

        [Fact]
        public void GenerateMovesOnAndSavesTheReceiptEvent()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-2001");
                    // Tab 2 is the photo page. The new event starts at status 1000 with one task
                    // and nine attributes, which the checklist tests later read by IDs 1 to 9.
                    Assert.Equal(2, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    DS_Receipt ds = F<DS_Receipt>(mr, "DS_Receipt");
                    long id = ds.Event[0].ID;
                    Assert.Equal("MR-2001", Scalar("SELECT Equipment_ID FROM Event WHERE ID = " + id));
                    Assert.Equal(1000L, Scalar("SELECT Status FROM Event WHERE ID = " + id));
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Event_Task WHERE Event_ID = " + id));
                    Assert.Equal(9L, Scalar("SELECT COUNT(*) FROM Event_Task_Document_Attribute WHERE Event_ID = " + id));
                    Assert.Equal("Mini excavator EX-35", Scalar("SELECT Description FROM Equipment WHERE ID = 'MR-2001'"));
                    // The three panel buttons match the checklist sections Delivery, Condition and
                    // Sign off that the checklist tests move between.
                    Assert.Equal(3, F<WindowsUIButtonPanel>(mr, "windowsUIButtonPanel1").Buttons.Count);
                }
            });
        }

        [Fact]
        public void SixSidesTurnGreenShowNextAndARetakeKeepsItsRow()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1002");
                    string[] sides = { "Left", "Right", "Front", "Rear", "SerialPlate", "Overview" };
                    foreach (string side in sides)
                    {
                        // Next stays hidden until all six sides have a photo. A Lime back colour
                        // marks each side already taken.
                        Assert.False(F<SimpleButton>(mr, "Btn_Next3").Visible);
                        Photo(mr, side, side + " ok");
                        Assert.Equal(Color.Lime, F<SimpleButton>(mr, side).Appearance.BackColor);
                    }
                    Assert.True(F<SimpleButton>(mr, "Btn_Next3").Visible);
                    // Skip is hidden once every side is done, since Next is then available.
                    Assert.False(F<SimpleButton>(mr, "Skip").Visible);
                    Assert.Equal(6L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1002'"));

                    // Retake: the Left photo's comment changes, no new row.
                    Photo(mr, "Left", "scratch on the left door");
                    // The side button's Tag holds the Equipment_Image ID of its photo, and a
                    // retake updates that same row.
                    string left = (string)F<SimpleButton>(mr, "Left").Tag;
                    Assert.Equal("scratch on the left door", Scalar("SELECT Comments FROM Equipment_Image WHERE ID = '" + left + "'"));
                    Assert.Equal(6L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1002'"));
                }
            });
        }

        [Fact]
        public void OtherPhotosGalleryAddsEditsAndDeletes()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1001");
                    string count = "SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1001' AND Tag = 'Other'";
                    // Other photos from earlier runs may already exist for MR-1001, so counts are
                    // taken relative to this value.
                    long before = (long)Scalar(count);
                    // Both handlers are in place before the click: the gallery answers with New,
                    // and the picture dialog it opens takes Photo's comment.
                    UI.WhenShown<FRM_Gallery>(g => g.buttonNew.PerformClick());
                    Photo(mr, "OtherImages", "cab");
                    UI.WhenShown<FRM_Gallery>(g => g.buttonNew.PerformClick());
                    Photo(mr, "OtherImages", "bucket");
                    Assert.Equal(before + 2, Scalar(count));

                    // Edit the first, delete the second.
                    int shown = 0;
                    // The newest photos come last in the check lists. For example, with 3 earlier
                    // photos, 5 are shown: index 3 ("cab") is marked for editing and index 4
                    // ("bucket") for deletion, and the edit opens the picture dialog that Photo
                    // answers.
                    UI.WhenShown<FRM_Gallery>(g => { shown = g.EditChecks.Count; g.EditChecks[shown - 2].Checked = true; g.DeleteChecks[shown - 1].Checked = true; g.buttonClose.PerformClick(); });
                    Photo(mr, "OtherImages", "cab, cracked glass");
                    // This confirms the gallery lists every Other photo of the machine, not only
                    // those taken in this session.
                    Assert.Equal(before + 2, shown);
                    Assert.Equal(before + 1, Scalar(count));
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Comments = 'cab, cracked glass'"));
                    Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Comments = 'bucket'"));
                }
            });
        }

        [Fact]
        public void ThePhotoPageShowsTheModelsSchematic()
        {
            UI.Run(() =>
            {
                // The schematic file is written before the app starts. Its 64 by 32 size is
                // checked later to prove that this file is the one shown.
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schematic");
                Directory.CreateDirectory(dir);
                using (Bitmap b = new Bitmap(64, 32))
                {
                    b.Save(Path.Combine(dir, "EX-35.png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                using (FRM_Main main = StartTests.Start())
                {
                    UI.ClickTile(main, "Machine Receipt and PDI");
                    // INSERT OR REPLACE keeps the row unique across runs while pointing model
                    // EX-35 at the file.
                    UI.Sql("EPDI.db", "INSERT OR REPLACE INTO System_Model (Model, Description, Schematic) VALUES ('EX-35', 'Mini excavator', 'EX-35.png')");
                    // Activating the parent of the current container steps back up from the group,
                    // so Generate can click the group tile again.
                    UI.Field<WindowsUIView>(main, "windowsUIView1").ActivateContainer(UI.Field<WindowsUIView>(main, "windowsUIView1").ActiveContentContainer.Parent);
                    UI.Pump();
                    MachineReceipt mr = Generate(main, "MR-2001");
                    Image schematic = F<PictureEdit>(mr, "pictureEdit1").Image;
                    Assert.NotNull(schematic);
                    Assert.Equal(new Size(64, 32), schematic.Size);
                }
            });
        }

        // The generated receipt's checklist (page 3), reached through Skip.
        private static GridView Checklist(MachineReceipt mr)
        {
            // Skip goes from the photo page to the checklist on tab 3 without all six photos.
            Click(mr, "Skip");
            return F<GridView>(mr, "gridView3");
        }

        private static void Type(MachineReceipt mr, GridView view, int row, string text)
        {
            // Clicking the Value cell opens its editor. UpdateCurrentRow then commits the row, so
            // Value can read the text back from the database.
            ClickCell(view, row, "Value");
            ((TextEdit)Prop(view, "ActiveEditor")).Text = text;
            view.UpdateCurrentRow();
        }

        private static string Value(MachineReceipt mr, int attribute)
        {
            // The value is read from the database, not the grid. The cast with "as" gives null
            // when there is no row or the value is NULL.
            return Scalar(string.Format("SELECT Value FROM Event_Task_Document_Attribute WHERE Event_ID = {0} AND ID = {1}", F<DS_Receipt>(mr, "DS_Receipt").Event[0].ID, attribute)) as string;
        }

        private static void PanelButton(MachineReceipt mr, string panel, string caption)
        {
            // Panel buttons are found as child Button controls by their text. First throws if no
            // button has that caption.
            F<WindowsUIButtonPanel>(mr, panel).Controls.OfType<Button>().First(b => b.Text == caption).PerformClick();
            UI.Pump(100);
        }

        [Fact]
        public void ChecklistSectionsRequiredValuesAndEditors()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1001");
                    GridView list = Checklist(mr);
                    Assert.Equal(3, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal("Delivery", list.ViewCaption);
                    Assert.Equal(3, list.RowCount);

                    // The required hours stop Next until given.
                    Click(mr, "simpleButton4");
                    Assert.Equal("Delivery", list.ViewCaption);
                    Type(mr, list, 0, "120");
                    Assert.Equal("120", Value(mr, 1));
                    Click(mr, "simpleButton4");
                    Assert.Equal("Condition", list.ViewCaption);

                    // Each row gets the editor of its DataType.
                    MethodInfo edit = typeof(GridView).GetMethod("GetCellEdit", BindingFlags.Instance | BindingFlags.NonPublic);
                    Func<int, string> editor = row => edit.Invoke(list, new object[] { row, list.Columns["Value"] }).GetType().Name;
                    Assert.Equal(new[] { "RepositoryItemButtonEdit", "RepositoryItemButtonEdit", "RepositoryItemCheckEdit", "RepositoryItemMemoEdit" }, Enumerable.Range(0, 4).Select(editor));

                    // Condition's rows are attributes 4 to 7 in order, so row 0 writes attribute
                    // 4, row 1 attribute 5, and so on.
                    ClickCell(list, 0, "Value", "Fail");
                    Assert.Equal("Fail", Value(mr, 4));
                    ClickCell(list, 1, "Value", "N/A");
                    Assert.Equal("N/A", Value(mr, 5));
                    // A plain click on the check cell toggles it, and the value is stored as the
                    // text "True".
                    ClickCell(list, 2, "Value");
                    Assert.Equal("True", Value(mr, 6));

                    // Long text: a double click on the memo opens the text dialog.
                    ClickCell(list, 3, "Value");
                    UI.WhenShown<FRM_TextEdit>(f => { f.richEditControl1.Text = "Scuffed bucket, cracked mirror"; f.buttonOK.PerformClick(); });
                    // The double click is raised on the memo's active editor through the protected
                    // OnDoubleClick. The text dialog's handler was registered just before it.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Prop(list, "ActiveEditor"), new object[] { EventArgs.Empty });
                    Assert.Equal("Scuffed bucket, cracked mirror", Value(mr, 7));

                    // Back and Next; the last section shows Finish, which goes to the submit page.
                    Click(mr, "simpleButton5");
                    Assert.Equal("Delivery", list.ViewCaption);
                    // The panel jumps straight to a section. On the last section, simpleButton7
                    // (Finish) replaces simpleButton4 (Next).
                    PanelButton(mr, "windowsUIButtonPanel1", "Sign off");
                    Assert.Equal("Sign off", list.ViewCaption);
                    Assert.True(F<SimpleButton>(mr, "simpleButton7").Visible);
                    Assert.False(F<SimpleButton>(mr, "simpleButton4").Visible);

                    // A read-only row does not edit.
                    ClickCell(list, 0, "Value");
                    // No active editor after the click means the row would not open for editing.
                    Assert.Null(Prop(list, "ActiveEditor"));
                    Click(mr, "simpleButton7");
                    Assert.Equal(4, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                }
            });
        }

        [Fact]
        public void ChecklistRowPhotosSignaturesAndTheProcedurePanel()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1001");
                    GridView list = Checklist(mr);
                    // Delivery's required hours must be given before Next will move to Condition.
                    Type(mr, list, 0, "80");
                    Click(mr, "simpleButton4");

                    UI.WhenShown<FRM_Picture>(f => f.buttonOK.PerformClick());
                    ClickCell(list, 0, "CAMCOL", "Photo");
                    // The query is scoped to attribute 4 (Condition row 0) on the receipt's first
                    // document, so only this row's photos are counted.
                    string photos = "FROM Event_Task_Document_Attribute_Image WHERE Attribute_ID = 4 AND Document_ID = '" + F<DS_Receipt>(mr, "DS_Receipt").Event_Task_Document[0].ID + "'";
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) " + photos));
                    // The gallery: a second photo, a delete alone, then an edited comment.
                    UI.WhenShown<FRM_Gallery>(g => { UI.WhenShown<FRM_Picture>(p => p.buttonOK.PerformClick()); g.buttonNew.PerformClick(); });
                    ClickCell(list, 0, "CAMCOL", "Photo");
                    UI.WhenShown<FRM_Gallery>(g => { g.DeleteChecks[0].Checked = true; g.buttonClose.PerformClick(); });
                    ClickCell(list, 0, "CAMCOL", "Photo");
                    // After the second photo, deleting entry 0 brings the count back to one.
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) " + photos));
                    UI.WhenShown<FRM_Gallery>(g => { g.EditChecks[0].Checked = true; UI.WhenShown<FRM_Picture>(p => { p.textComment.Text = "edited"; p.buttonOK.PerformClick(); }); g.buttonClose.PerformClick(); });
                    ClickCell(list, 0, "CAMCOL", "Photo");
                    Assert.Equal("edited", Scalar("SELECT Comments " + photos));

                    // The procedure panel opens on the row's SOP button and shows its text.
                    Assert.True(F<SplitContainerControl>(mr, "splitContainerControl1").Collapsed);
                    ClickCell(list, 0, "SOPCOL", "SOP");
                    Assert.False(F<SplitContainerControl>(mr, "splitContainerControl1").Collapsed);
                    PanelButton(mr, "windowsUIButtonPanel3", "Procedure");
                    Assert.Contains("Walk round", F<DevExpress.XtraRichEdit.RichEditControl>(mr, "SOP_Text").Text);
                    // A Word file, then a summary article: each text shown on its own page.
                    string rtf = Path.Combine(Path.GetTempPath(), "receipt-letter.rtf");
                    File.WriteAllText(rtf, @"{\rtf1 Delivery letter}");
                    var rich = F<DevExpress.XtraRichEdit.RichEditControl>(mr, "richEditControl1");
                    // UI.Call invokes the wizard's link handler with a null sender, as the
                    // hyperlink editor would.
                    UI.Call(mr, "GHyperLinkEdit_OpenLink", null, new DevExpress.XtraEditors.Controls.OpenLinkEventArgs(rtf));
                    // If the viewer is hidden, null is passed, so the assertion fails rather than
                    // reading stale text.
                    Assert.Contains("Delivery letter", rich.Visible ? rich.Text : null);
                    // A web page is not downloaded: the editor is left to open it.
                    var web = new DevExpress.XtraEditors.Controls.OpenLinkEventArgs("http://127.0.0.1/guide.html");
                    UI.Call(mr, "GHyperLinkEdit_OpenLink", null, web);
                    // Handled stays false, which leaves the hyperlink editor to open the web
                    // address itself.
                    Assert.False(web.Handled);
                    // Giving row 1 a KB_LINK and focusing it makes the viewer show that row's
                    // summary article.
                    list.GetDataRow(1)["KB_LINK"] = 1;
                    list.FocusedRowHandle = 1;
                    Assert.Contains("1.6 bar", rich.Visible ? rich.Text : null);

                    ClickCell(list, 0, "Value", "Pass");
                    PanelButton(mr, "windowsUIButtonPanel1", "Sign off");
                    // A signature the database refuses is reported.
                    UI.Sql("EPDI.db", "CREATE TRIGGER NoSign BEFORE UPDATE ON Event_Task_Document_Attribute WHEN NEW.ID = 9 BEGIN SELECT RAISE(ABORT, 'locked'); END");
                    // The answer is registered before the click. The returned function later gives
                    // the text of the message box that was answered.
                    Func<string> message = UI.AnswerMessage(DialogResult.OK);
                    UI.WhenShown<FRM_Signature>(f => { f.sketchPad1.DrawLine(new Point(10, 10), new Point(200, 100)); f.buttonOK.PerformClick(); });
                    ClickCell(list, 1, "CAMCOL", "Sign");
                    UI.Sql("EPDI.db", "DROP TRIGGER NoSign");
                    Assert.StartsWith("Picture Error: An error occurred saving signature", message());
                    UI.WhenShown<FRM_Signature>(f => { f.sketchPad1.DrawLine(new Point(10, 10), new Point(200, 100)); f.buttonOK.PerformClick(); });
                    ClickCell(list, 1, "CAMCOL", "Sign");
                    string signature = Value(mr, 9);
                    Assert.False(string.IsNullOrEmpty(signature));
                    // The stored value is the image's file name without its extension, and the
                    // signature file lives in ImageDirectory.
                    Assert.True(File.Exists(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), signature + ".jpg")));
                }
            });
        }

        // A receipt with one photo and the hours given, on the submit page.
        private static MachineReceipt ReadyToSubmit(FRM_Main main, string hours)
        {
            // Only one side photo is taken, and the wizard is moved to the submit page by setting
            // the tab index rather than pressing Finish.
            MachineReceipt mr = Generate(main, "MR-1001");
            Photo(mr, "Left", "left side");
            Type(mr, Checklist(mr), 0, hours);
            F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex = 4;
            return mr;
        }

        private static long[] Statuses(long id)
        {
            // The event status, the lowest task status and the highest document status are
            // returned together, so three equal values mean the whole tree shares one status.
            return new[] { "SELECT Status FROM Event WHERE ID = {0}", "SELECT MIN(Status) FROM Event_Task WHERE Event_ID = {0}", "SELECT MAX(Status) FROM Event_Task_Document WHERE Event_ID = {0}" }
                .Select(q => (long)Scalar(string.Format(q, id))).ToArray();
        }

        [Fact]
        public void SubmitSendsRowsAndPhotosClosesLocallyAndAddsTheEventTile()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = ReadyToSubmit(main, "310");
                    DS_Receipt ds = F<DS_Receipt>(mr, "DS_Receipt");
                    long id = ds.Event[0].ID;
                    string photo = ds.Equipment_Image[0].ID;
                    Click(mr, "simpleButton6");
                    UI.Pump();
                    // After a successful submit, every level is at 8999.
                    Assert.Equal(new[] { 8999L, 8999L, 8999L }, Statuses(id));

                    DataServices.DataServicesClient client = new DataServices.DataServicesClient();
                    // The receipt is read back through the data service by the event's ID, proving
                    // the rows reached the server.
                    System.Data.DataSet stored = client.RequestData(new Guid(FRM_Main.EPDI_AppID), "test", "EPDI-MachineReceipt", "EVENT.ID = " + id);
                    Assert.Equal("310", stored.Tables["Event_Task_Document_Attribute"].Select("ID = 1")[0]["Value"]);
                    Assert.NotNull(client.GetImage(photo));
                    client.Close();

                    // The event's tile opens it in EventViewer.
                    Document doc = UI.Field<WindowsUIView>(main, "windowsUIView1").Documents.OfType<Document>().Single(d => id.ToString().Equals(d.Tag));
                    Assert.IsType<EventViewer>(doc.Control);
                }
            });
        }

        [Fact]
        public void SubmitWithTheServerDownOrAPhotoMissingSaysSoAndLeavesTheReceiptUnsent()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = ReadyToSubmit(main, "45");
                    long id = F<DS_Receipt>(mr, "DS_Receipt").Event[0].ID;
                    // The server restarts in finally, so other tests in the collection find it
                    // running even if an assertion fails.
                    m_Server.Stop();
                    try
                    {
                        Func<string> message = UI.AnswerMessage(DialogResult.OK);
                        Click(mr, "simpleButton6");
                        UI.Pump();
                        Assert.StartsWith("Connectivity: Unable to connect to the server", message());
                        // Statuses stay at 1000, so nothing was marked as sent.
                        Assert.Equal(new[] { 1000L, 1000L, 1000L }, Statuses(id));
                    }
                    finally
                    {
                        m_Server.Start();
                    }

                    // A photo file gone: the receipt stays 8900, the tile is reported and the view leaves its update.
                    File.Delete(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), F<DS_Receipt>(mr, "DS_Receipt").Equipment_Image[0].ID + ".jpg"));
                    Func<string> tile = UI.AnswerMessage(DialogResult.OK);
                    Click(mr, "simpleButton6");
                    UI.Pump();
                    Assert.StartsWith("Tile Error", tile());
                    Assert.Equal(new[] { 8900L, 8900L, 8900L }, Statuses(id));
                    // The view's private updates counter is back to zero.
                    Assert.Equal(0, typeof(DevExpress.XtraBars.Docking2010.Views.BaseView).GetField("updates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mr.M_Viewer));
                }
            });
        }

        [Fact]
        public void ThePhotosButtonOfTheChecklistDeletesAPhoto()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-2001");
                    Photo(mr, "Front", "front");
                    string front = (string)F<SimpleButton>(mr, "Front").Tag;
                    Checklist(mr);
                    int shown = 0;
                    // The last delete check is expected to be the Front photo just taken, as the
                    // final query confirms.
                    UI.WhenShown<FRM_Gallery>(g => { shown = g.DeleteChecks.Count; g.DeleteChecks[shown - 1].Checked = true; g.buttonClose.PerformClick(); });
                    // Photos on panel 3 opens the gallery from the checklist page.
                    PanelButton(mr, "windowsUIButtonPanel3", "Photos");
                    Assert.True(shown > 0);
                    Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE ID = '" + front + "'"));
                }
            });
        }
    }
}
