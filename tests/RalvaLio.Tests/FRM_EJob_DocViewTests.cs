/*
 * Tests the form that fills in and books one event document, reached by following document D901's
 * link in EventGeneric's document list. Each test starts the main form and opens EventGeneric. It
 * then sets up the steps for FRM_EJob_DocView before the Link call that shows the form. The steps
 * store what they read in locals, and the asserts check those locals once Link returns. The first
 * test closes without booking, is refused on an empty required value, and then books; the second
 * drives every editor, the photo and signature buttons and the side panel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;
using Xunit;
using static RalvaLio.Tests.EventGenericTests;

namespace RalvaLio.Tests
{
    //====================================================================================
    // FRM_EJob_DocView: one document filled in and booked from EventGeneric's document list.
    //====================================================================================
    [Collection("Server")]
    public class FRM_EJob_DocViewTests : IDisposable
    {
        /// <summary>
        /// The fixture is taken but not stored. Asking for it is enough for xUnit to give this
        /// class the "Server" collection's shared server, and nothing in this class stops or starts
        /// it.
        /// </summary>
        public FRM_EJob_DocViewTests(ServerFixture server)
        {
        }

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so Cleanup runs
        /// once per test, even after an assert has thrown.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
        }

        [Fact]
        public void CloseWithoutBookingThenBookFromTheDocumentList()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    RepositoryItem link = UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit10");
                    // rows and drawn start at -1 and null, values the steps never produce, so if
                    // the form's steps do not run the asserts fail instead of passing on defaults.
                    int rows = -1;
                    string drawn = null;
                    // Drawing a check row that holds True leaves it unchanged; one holding other text leaves the grid unlocked.
                    UI.Sql("EJob.db", "UPDATE Document_Attribute SET Value = 'True' WHERE Document_ID = 'D901' AND ID = 10; UPDATE Document_Attribute SET Value = 'yes' WHERE Document_ID = 'D901' AND ID = 11");
                    UI.WhenShown<FRM_EJob_DocView>(f =>
                    {
                        // gridView3 holds one row per attribute of D901; rows are found by their
                        // ID column, never by position.
                        GridView v = UI.Field<GridView>(f, "gridView3");
                        rows = v.RowCount;
                        Edit(v, HandleOf(v, "ID", 10), "colValue");
                        Edit(v, HandleOf(v, "ID", 11), "colValue");
                        // Joins row 10's DataRow state with ColumnView's non-public updateLock
                        // counter, read by reflection. "Unchanged|0" means drawing the editors
                        // wrote nothing back and left no update lock open.
                        drawn = UI.Field<DS_Job>(f, "DS_Job").Document_Attribute.Select("ID = 10")[0].RowState + "|" + typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetField("updateLock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(v);
                        // simpleButton3 closes the form without booking, which is why the
                        // document's status is still 1 afterwards.
                        UI.Field<SimpleButton>(f, "simpleButton3").PerformClick();
                    });
                    Link(link, "D901");
                    // 18 rows means attributes 1 to 18: the seventeen typed editors checked in the
                    // next test plus read-only row 4.
                    Assert.Equal(18, rows);
                    Assert.Equal("Unchanged|0", drawn);
                    // The status comes back as a boxed 64-bit integer, so the expected value must
                    // be 1L; an int 1 would not compare equal.
                    Assert.Equal(1L, Db("SELECT Status FROM Document WHERE ID = 'D901'"));
                    // A required value left empty is refused; filled, the document is booked.
                    bool refused = false;
                    // before is read inside the steps, right after the refused click and while the
                    // form is still open, to show the refusal wrote no status.
                    object before = null;
                    string error = null;
                    UI.WhenShown<FRM_EJob_DocView>(f =>
                    {
                        GridView v = UI.Field<GridView>(f, "gridView3");
                        // The first booking attempt runs while required attribute 1 is still
                        // empty.
                        UI.Field<SimpleButton>(f, "simpleButton1").PerformClick();
                        // A refusal shows as the form still visible with no DialogResult set.
                        refused = f.Visible && f.DialogResult == DialogResult.None;
                        before = Db("SELECT Status FROM Document WHERE ID = 'D901'");
                        // Takes the first message from ColumnView's non-public errors dictionary,
                        // or null when no cell holds an error, to check the text set on the empty
                        // required cell.
                        error = typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetField("errors", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(v) is System.Collections.IDictionary d && d.Count > 0 ? d.Values.Cast<object>().First().ToString() : null;
                        // The value goes straight into the DataRow behind attribute 1, not through
                        // the cell editor, before the second booking attempt.
                        v.GetDataRow(HandleOf(v, "ID", 1))["Value"] = "12";
                        UI.Field<SimpleButton>(f, "simpleButton1").PerformClick();
                    });
                    // This Link call opens the form again for the steps set up just above, because
                    // the first form was closed by simpleButton3.
                    Link(link, "D901");
                    Assert.True(refused);
                    Assert.Equal(1L, before);
                    Assert.Equal("A value is required in this field", error);
                    // As the code rolls up: every task without an open document, and then the event, go to 8900.
                    Assert.Equal("8900|8900|8900|12", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}|{Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 1")}");
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    // EventGeneric's own task grid must show the new status without being
                    // reopened.
                    Assert.Equal("8900", tasks.GetRowCellValue(HandleOf(tasks, "ID", 9011), "Status").ToString());
                }
            });
        }

        [Fact]
        public void FillEditorsPhotosSignaturePanelAndHyperlink()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    // Two temporary files: one that starts with a PDF header, and a one-line RTF
                    // document whose text the side panel must show.
                    string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "docview-manual.pdf");
                    System.IO.File.WriteAllText(pdf, "%PDF-1.4 manual");
                    string rtf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "docview-letter.rtf");
                    System.IO.File.WriteAllText(rtf, @"{\rtf1 Delivery letter}");
                    // wrong collects the IDs of rows whose editor is not of the expected type, so
                    // one assert reports all of them.
                    var wrong = new System.Collections.Generic.List<string>();
                    // seen keeps each value read inside the form under a name, for the asserts
                    // after the form has closed. Reading a key that was never set throws rather
                    // than passes.
                    var seen = new System.Collections.Generic.Dictionary<string, object>();
                    // Maps each attribute ID to its expected editor type. ID 4 is absent because
                    // that row is read-only; 11 and 12 share the toggle switch, and 14 and 15 the
                    // button edit.
                    var types = new System.Collections.Generic.Dictionary<int, Type> {
                        { 1, typeof(RepositoryItemTextEdit) }, { 2, typeof(RepositoryItemHyperLinkEdit) }, { 3, typeof(RepositoryItemMemoEdit) },
                        { 5, typeof(RepositoryItemDateEdit) }, { 6, typeof(RepositoryItemTimeEdit) }, { 7, typeof(RepositoryItemCalcEdit) },
                        { 8, typeof(RepositoryItemSpinEdit) }, { 9, typeof(RepositoryItemTrackBar) }, { 10, typeof(RepositoryItemCheckEdit) },
                        { 11, typeof(RepositoryItemToggleSwitch) }, { 12, typeof(RepositoryItemToggleSwitch) }, { 13, typeof(RepositoryItemLookUpEdit) },
                        { 14, typeof(RepositoryItemButtonEdit) }, { 15, typeof(RepositoryItemButtonEdit) }, { 16, typeof(RepositoryItemMemoExEdit) },
                        { 17, typeof(RepositoryItemRichTextEdit) }, { 18, typeof(RepositoryItemImageComboBox) } };
                    // Counts the pictures stored for attribute 10 of D901; it is read again after
                    // each camera step.
                    string count = "SELECT COUNT(*) FROM Document_Attribute_Image WHERE Document_ID = 'D901' AND Attribute_ID = 10";
                    UI.WhenShown<FRM_EJob_DocView>(f =>
                    {
                        GridView v = UI.Field<GridView>(f, "gridView3");
                        foreach (var t in types)
                            if (!t.Value.IsInstanceOfType(Edit(v, HandleOf(v, "ID", t.Key), "colValue"))) wrong.Add(t.Key.ToString());
                        // Row 4 counts as read-only when no editor comes back for it.
                        seen["readonly"] = Activate(v, HandleOf(v, "ID", 4), "colValue") == null;
                        UI.WhenShown<FRM_TextEdit>(t => { t.richEditControl1.Text = "a long text"; t.buttonOK.PerformClick(); });
                        // Double-clicking row 3's memo editor opens FRM_TextEdit. The text
                        // accepted there is later found saved as attribute 3's value.
                        BaseEdit ed = Activate(v, HandleOf(v, "ID", 3), "colValue");
                        Raise(ed.Properties, "RaiseDoubleClick", ed, EventArgs.Empty);
                        // Photos: none, one, then several through the gallery (one deleted, the other's comment edited).
                        RepositoryItem cam = UI.Field<RepositoryItem>(f, "CamBTN");
                        // Row 10 is focused before its camera presses. The count then goes 1, then
                        // 2, then 1 after the gallery delete, and 1 again after one more picture
                        // and a second delete.
                        v.FocusedRowHandle = HandleOf(v, "ID", 10);
                        UI.WhenShown<FRM_Picture>(p => p.buttonOK.PerformClick());
                        Press(cam, 0, 10);
                        seen["one"] = Db(count);
                        UI.WhenShown<FRM_Picture>(p => p.buttonOK.PerformClick());
                        Press(cam, 0, 10);
                        seen["two"] = Db(count);
                        // In the gallery, picture 0 is ticked for deletion and picture 1 for
                        // editing. The nested FRM_Picture steps answer the edit with a new comment
                        // before the gallery closes, leaving one picture whose comment is
                        // "edited".
                        UI.WhenShown<FRM_Gallery>(g => { g.DeleteChecks[0].Checked = true; g.EditChecks[1].Checked = true; UI.WhenShown<FRM_Picture>(p => { p.textComment.Text = "edited"; p.buttonOK.PerformClick(); }); g.buttonClose.PerformClick(); });
                        Press(cam, 0, 10);
                        seen["deleted"] = Db(count);
                        seen["comment"] = Db("SELECT Comments FROM Document_Attribute_Image WHERE Document_ID = 'D901' AND Attribute_ID = 10");
                        // Re-tagged as a second picture, then a delete alone.
                        UI.WhenShown<FRM_Picture>(p => p.buttonOK.PerformClick());
                        Press(cam, 0, 10);
                        UI.WhenShown<FRM_Gallery>(g => { g.DeleteChecks[1].Checked = true; g.buttonClose.PerformClick(); });
                        Press(cam, 0, 10);
                        seen["alone"] = Db(count);
                        v.FocusedRowHandle = HandleOf(v, "ID", 18);
                        // Button 1 on row 18 opens the signature pad; one drawn line is enough for
                        // a non-empty value to be saved.
                        UI.WhenShown<FRM_Signature>(s => { s.sketchPad1.DrawLine(new System.Drawing.Point(10, 10), new System.Drawing.Point(90, 60)); s.buttonOK.PerformClick(); });
                        Press(cam, 1, 18);
                        // Procedure text, a Word hyperlink, the article and a PDF hyperlink in the side panel (each text shown on its page).
                        var rich = UI.Field<DevExpress.XtraRichEdit.RichEditControl>(f, "richEditControl1");
                        // Focusing row 1 fills SOP_Text with that attribute's procedure text,
                        // which is read as HTML.
                        v.FocusedRowHandle = HandleOf(v, "ID", 1);
                        seen["sop"] = UI.Field<DevExpress.XtraRichEdit.RichEditControl>(f, "SOP_Text").HtmlText;
                        Link(UI.Field<RepositoryItem>(f, "GHyperLinkEdit"), rtf);
                        // The rich edit's text is kept only while the control is visible. A hidden
                        // panel records null, and the Contains assert then fails.
                        seen["word"] = rich.Visible ? rich.Text : null;
                        v.FocusedRowHandle = HandleOf(v, "ID", 15);
                        seen["article"] = rich.Visible ? rich.HtmlText : null;
                        // Following the PDF link must switch xtraTabControl3 to page index 2.
                        Link(UI.Field<RepositoryItem>(f, "GHyperLinkEdit"), pdf);
                        seen["viewer"] = UI.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtraTabControl3").SelectedTabPageIndex;
                        // A web page is not downloaded: the editor is left to open it.
                        var web = new DevExpress.XtraEditors.Controls.OpenLinkEventArgs("http://127.0.0.1/guide.html");
                        UI.Call(f, "GHyperLinkEdit_OpenLink", null, web);
                        seen["web"] = web.Handled;
                        // simpleButton3 closes without booking; the text, pictures and signature
                        // checked below were already saved from their own dialogs.
                        UI.Field<SimpleButton>(f, "simpleButton3").PerformClick();
                    });
                    // This Link call opens the form that the long step block above was set up for.
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit10"), "D901");
                    // Opened again, the saved signature's picture is loaded.
                    UI.WhenShown<FRM_EJob_DocView>(f => { seen["signatures"] = UI.Field<ImageList>(f, "imageList1").Images.Count; f.Close(); });
                    Link(UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit10"), "D901");
                    Assert.Equal(1, seen["signatures"]);
                    Assert.Empty(wrong);
                    Assert.True((bool)seen["readonly"]);
                    // The memo text typed in FRM_TextEdit is stored as attribute 3's value.
                    Assert.Equal("a long text", Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 3"));
                    // Photo counts after one picture, after two, after the gallery delete, the
                    // edited comment, and the count after the lone delete.
                    Assert.Equal("1|2|1|edited|1", $"{seen["one"]}|{seen["two"]}|{seen["deleted"]}|{seen["comment"]}|{seen["alone"]}");
                    Assert.NotEqual("", Db("SELECT IFNULL(Value, '') FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 18"));
                    Assert.Contains("hour meter", (string)seen["sop"]);
                    Assert.Contains("Delivery letter", (string)seen["word"]);
                    Assert.Contains("lock to lock", (string)seen["article"]);
                    Assert.Equal(2, seen["viewer"]);
                    Assert.False((bool)seen["web"]);
                }
            });
        }
    }
}
