/*
 * UI tests for the dialog that shows one document's attributes, opened by clicking a link in the
 * EventViewer's all-documents grid. Each test runs inside UI.Run and goes through OpenDocument.
 * That helper applies optional setup SQL, opens the viewer and registers the test's work for when
 * the dialog appears. It then clicks the link, closes the dialog if it is still open, and returns
 * the dialog's result. Results are checked both in the form's grids and in the database through
 * EventViewerTests.Db. Dispose resets shared state after every test.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // FRM_DocView: one document opened from EventViewer's all-documents list.
    //====================================================================================
    [Collection("Server")]
    public class FRM_DocViewTests : IDisposable
    {
        /// <summary>
        /// Every test here opens the viewer through EventViewerTests helpers, so the same cleanup
        /// runs after each one.
        /// </summary>
        public void Dispose()
        {
            EventViewerTests.Cleanup();
        }

        // Opens the EPDI event from the start, goes to all documents and clicks the link of
        // the document; work runs on the dialog, which is closed afterwards if still open.
        static DialogResult? OpenDocument(string extraSql, string documentId, Action<FRM_DocView, EventViewer> work, Action<EventViewer> after = null)
        {
            FRM_Main main;
            EventViewer ev = EventViewerTests.Open(out main, extraSql);
            Exception error = null;
            DialogResult? result = null;
            using (main)
            {
                // This must run before gridView10 is read, because the row search below relies on
                // the all-documents list.
                UI.Call(ev, "simpleButton14_Click", null, EventArgs.Empty);
                // The handler is registered before the cell click that shows the dialog, so it is
                // already in place when the form appears.
                UI.WhenShown<FRM_DocView>(f =>
                {
                    try
                    {
                        work(f, ev);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        // The result is read before Close, so it reflects what work set (OK after
                        // completing) rather than what closing the form sets.
                        result = f.DialogResult;
                        // Work may already have closed the dialog, for example by completing the
                        // document; Close is only called on a form that is still visible.
                        if (f.Visible)
                        {
                            f.Close();
                        }
                    }
                });
                GridView docs = UI.Field<GridView>(ev, "gridView10");
                // First throws if no row has the given ID, so a wrong document ID fails here
                // rather than later.
                int row = Enumerable.Range(0, docs.RowCount).First(i => (string)docs.GetRowCellValue(i, "ID") == documentId);
                EventViewerTests.ClickCell(docs, row, "gridColumn10");
                // Lets queued messages run so the dialog's work has finished before after inspects
                // the viewer.
                UI.Pump();
                // Runs while main is still open, so after can read the viewer's in-memory data
                // once the dialog has closed.
                after?.Invoke(ev);
            }
            if (error != null)
            {
                // Capture and Throw keep the original stack trace of the failure inside work; this
                // happens only after main has been disposed.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        /// <summary>
        /// gridView3 is the dialog's attribute grid; the other helpers and the tests read rows and
        /// cells through it.
        /// </summary>
        static GridView List(FRM_DocView f) => UI.Field<GridView>(f, "gridView3");

        /// <summary>
        /// Converts an attribute description such as "Serial" into a row handle of that grid.
        /// </summary>
        static int Row(FRM_DocView f, string description) => EventViewerTests.Row(List(f), description);

        [Fact]
        public void OpeningADocumentShowsItsAttributesInSectionsWithSignaturePictures()
        {
            UI.Run(() =>
            {
                string images = Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath") ?? Path.GetTempPath(), "Images");
                int rows = 0, signatures = 0;
                string first = null;
                OpenDocument(null, "D1", (f, ev) =>
                {
                    rows = List(f).RowCount;
                    first = (string)List(f).GetRowCellValue(0, "Section_Name");
                    signatures = UI.Field<RepositoryItemImageComboBox>(f, "GSig").Items.Count;
                }, null);
                // D1 has 12 attribute rows, and the grid starts with the "General" section.
                Assert.Equal(12, rows);
                Assert.Equal("General", first);

                // A signed document shows the signature as a picture.
                Directory.CreateDirectory(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "Images"));
                new Bitmap(30, 10).Save(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "Images", "sig-501.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                OpenDocument("UPDATE Event_Task_Document_Attribute SET Value = 'sig-501' WHERE ID = 16;", "D1", (f, ev) =>
                {
                    signatures = UI.Field<RepositoryItemImageComboBox>(f, "GSig").Items.Count;
                });
                // One image item in GSig means the stored signature value was resolved to that
                // picture.
                Assert.Equal(1, signatures);
            });
        }

        [Fact]
        public void EachEditorSavesItsChange()
        {
            UI.Run(() =>
            {
                string editor = null, readOnlyEditor = "x", lookupCount = null;
                object locked = null;
                // A check row holding text other than True or False leaves the grid unlocked.
                OpenDocument("UPDATE Event_Task_Document_Attribute SET Value = 'yes' WHERE ID = 11;", "D1", (f, ev) =>
                {
                    GridView list = List(f);
                    EventGenericTests.Edit(list, Row(f, "Lights"), "colValue");
                    // Reads ColumnView's private updateLock through reflection. A value of 0 means
                    // no update lock is left pending after editing a check row whose text is
                    // neither True nor False.
                    locked = typeof(ColumnView).GetField("updateLock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(list);
                    BaseEdit text = EventViewerTests.ClickCell(list, Row(f, "Serial"), "colValue");
                    editor = text.GetType().Name;
                    text.EditValue = "SN9";
                    // Commits the edited text to the data row; the database check for attribute 1
                    // expects SN9.
                    list.UpdateCurrentRow();
                    // A null editor means clicking the "Fixed" value cell opened no editor.
                    readOnlyEditor = EventViewerTests.ClickCell(list, Row(f, "Fixed"), "colValue")?.GetType().Name;
                    // The text editor form is shown by the double-click below, so its handler goes
                    // first; OK writes "long", which attribute 3 must hold afterwards.
                    UI.WhenShown<FRM_TextEdit>(t => { t.richEditControl1.Text = "long"; t.buttonOK.PerformClick(); });
                    UI.Call(f, "GMemoEdit_DoubleClick", EventViewerTests.ClickCell(list, Row(f, "Notes"), "colValue"), EventArgs.Empty);
                    EventViewerTests.ClickCell(list, Row(f, "Horn"), "colValue");
                    BaseEdit lookup = EventViewerTests.ClickCell(list, Row(f, "Tyres"), "colValue");
                    // After the pop-up query, the lookup set's default view is expected to hold 2
                    // entries.
                    UI.Call(f, "GLookUpEdit_QueryPopUp", lookup, new System.ComponentModel.CancelEventArgs());
                    lookupCount = UI.Field<DS_Event>(f, "DS_Event").SYSTEM_LookupSet.DefaultView.Count.ToString();
                    UI.Call(f, "GLookUpEdit_CloseUp", lookup, new CloseUpEventArgs(null, false));
                });
                Assert.Equal(0, locked);
                Assert.Equal("TextEdit", editor);
                Assert.Null(readOnlyEditor);
                Assert.Equal("2", lookupCount);
                Assert.Equal("SN9", EventViewerTests.Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 1"));
                Assert.Equal("long", EventViewerTests.Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 3"));
                Assert.Equal("True", EventViewerTests.Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 12"));
            });
        }

        [Fact]
        public void PhotosFollowHowManyTheAttributeHasAndASignatureIsSaved()
        {
            UI.Run(() =>
            {
                // Counts the photos stored for attribute 1 of D1. Below, it is also combined with
                // comment filters to form "total|third|edited".
                string photos = "SELECT COUNT(*) FROM Event_Task_Document_Attribute_Image WHERE Document_ID = 'D1' AND Attribute_ID = 1";
                string kept = null;
                OpenDocument(null, "D1", (f, ev) =>
                {
                    GridView list = List(f);
                    // With no photo yet, the photo cell opens the picture form directly; this
                    // first picture is saved with the comment "first".
                    UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p => { p.textComment.Text = "first"; p.buttonOK.PerformClick(); });
                    EventViewerTests.ClickCell(list, Row(f, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    // With one photo, clicking again saves a re-tagged new picture, giving two.
                    UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p => { p.textComment.Text = "retagged"; p.buttonOK.PerformClick(); });
                    EventViewerTests.ClickCell(list, Row(f, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    // With two or more photos the gallery opens. Photo 0 is marked for deletion,
                    // photo 1 for editing, and a new picture is taken.
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(g =>
                    {
                        g.DeleteChecks[0].Checked = true;
                        g.EditChecks[1].Checked = true;
                        UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(p =>
                        {
                            p.textComment.Text = "third";
                            // The edit form for photo 1 appears after the new picture's OK, so its
                            // handler is registered before that click.
                            UI.WhenShown<RalvaLio.PCImage.Forms.FRM_Picture>(q => { q.textComment.Text = "edited"; q.buttonOK.PerformClick(); });
                            p.buttonOK.PerformClick();
                        });
                        g.buttonNew.PerformClick();
                    });
                    EventViewerTests.ClickCell(list, Row(f, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    // Two photos remain after one is deleted and one is added (2 - 1 + 1); exactly
                    // one has the comment "third" and one has "edited".
                    kept = $"{EventViewerTests.Db(photos)}|{EventViewerTests.Db(photos + " AND Comments = 'third'")}|{EventViewerTests.Db(photos + " AND Comments = 'edited'")}";
                    // Then a delete alone.
                    UI.WhenShown<RalvaLio.Forms.FRM_Gallery>(g => { g.DeleteChecks[0].Checked = true; g.buttonClose.PerformClick(); });
                    EventViewerTests.ClickCell(list, Row(f, "Serial"), "CAMCOL", "Photo");
                    UI.Pump();
                    // Draws one line on the sketch pad before OK, so the signature is not empty;
                    // attribute 16's value must then be non-null.
                    UI.WhenShown<FRM_Signature>(s => { s.sketchPad1.DrawLine(new Point(5, 5), new Point(100, 50)); s.buttonOK.PerformClick(); });
                    EventViewerTests.ClickCell(list, Row(f, "Signature"), "CAMCOL", "Sign");
                    UI.Pump();
                });
                // None: the camera ("first"); one: re-tagged as a new picture; more: the gallery deletes one, edits the other's comment and takes "third".
                Assert.Equal("2|1|1", kept);
                // After the delete-only gallery pass, one photo is left.
                Assert.Equal(1L, EventViewerTests.Db(photos));
                Assert.NotEqual(DBNull.Value, EventViewerTests.Db("SELECT Value FROM Event_Task_Document_Attribute WHERE Document_ID = 'D1' AND ID = 16"));
            });
        }

        [Fact]
        public void TheSidePanelShowsProcedureTextArticlesAndHyperlinkedFiles()
        {
            // Only the file's path and extension are used here; opening it through the hyperlink
            // is expected to select tab page 3.
            string file = Path.Combine(Path.GetTempPath(), "docview-manual.xlsx");
            File.WriteAllText(file, "a,b");
            string rtf = Path.Combine(Path.GetTempPath(), "docview-letter.rtf");
            // A minimal RTF body whose text, "Delivery letter", must appear in the rich editor.
            File.WriteAllText(rtf, @"{\rtf1 Delivery letter}");
            UI.Run(() =>
            {
                string sop = null, subject = null, word = null, article = null;
                int hyperlinkTab = -1;
                // Kept in a variable so Handled can be checked after the call; false means the
                // form left the web link for the editor to open.
                OpenLinkEventArgs web = new OpenLinkEventArgs("http://127.0.0.1/guide.html");
                // Setting KB_LINK on attribute 2 makes one row show a knowledge-base article,
                // which is read when the "Manual" row is focused.
                OpenDocument("UPDATE Event_Task_Document_Attribute SET KB_LINK = '1' WHERE ID = 2;", "D1", (f, ev) =>
                {
                    GridView list = List(f);
                    UI.Call(f, "SOPLink_ButtonClick", null, null);
                    // Focus moves to a different row before "Serial" so that the focused-row
                    // change happens; the procedure text is then read from SOP_Text.
                    list.FocusedRowHandle = Row(f, "Delivered");
                    list.FocusedRowHandle = Row(f, "Serial");
                    sop = UI.Field<DevExpress.XtraRichEdit.RichEditControl>(f, "SOP_Text").HtmlText;
                    // A Word file, then the article: each text shown on its own page.
                    var rich = UI.Field<DevExpress.XtraRichEdit.RichEditControl>(f, "richEditControl1");
                    UI.Call(f, "GHyperLinkEdit_OpenLink", null, new OpenLinkEventArgs(rtf));
                    // The text is read only while the rich editor is visible, so a hidden editor
                    // leaves the value null and fails the Contains check.
                    word = rich.Visible ? rich.Text : null;
                    list.FocusedRowHandle = Row(f, "Manual");
                    subject = UI.Field<LabelControl>(f, "lab_Subject").Text;
                    article = rich.Visible ? rich.Text : null;
                    UI.Call(f, "GHyperLinkEdit_OpenLink", null, new OpenLinkEventArgs(file));
                    hyperlinkTab = UI.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtraTabControl3").SelectedTabPageIndex;
                    // A web page is not downloaded: the editor is left to open it.
                    UI.Call(f, "GHyperLinkEdit_OpenLink", null, web);
                });
                Assert.False(web.Handled);
                Assert.Contains("Read the plate", sop);
                Assert.Equal("Tyre pressures", subject);
                Assert.Contains("Delivery letter", word);
                Assert.Contains("1.6 bar", article);
                Assert.Equal(3, hyperlinkTab);
            });
        }

        [Fact]
        public void CompletingNeedsTheRequiredValuesThenSetsTheDocumentTo8900()
        {
            UI.Run(() =>
            {
                bool stayedOpen = false;
                object before = null;
                string[] statuses = null;
                // Document D2 and task 602 are set to 8900 beforehand. The test then expects both
                // D1 and event 501 to reach 8900 once D1 is completed.
                DialogResult? result = OpenDocument("UPDATE Event_Task_Document SET Status = 8900 WHERE ID = 'D2'; UPDATE Event_Task SET Status = 8900 WHERE ID = 602;", "D1", (f, ev) =>
                {
                    // The first completion attempt is made with "Serial" still empty; the dialog
                    // must stay open and D1's status must remain 1.
                    UI.Call(f, "simpleButton1_Click", null, EventArgs.Empty);
                    stayedOpen = f.Visible;
                    before = EventViewerTests.Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D1'");
                    // The required value is written straight into the data row, without an editor,
                    // before completing again.
                    List(f).GetDataRow(Row(f, "Serial"))["Value"] = "SN";
                    UI.Call(f, "simpleButton1_Click", null, EventArgs.Empty);
                }, ev => statuses = new[] { EventViewerTests.Data(ev).Event_Task_Document.FindByID("D1").Status.ToString(), EventViewerTests.Data(ev).Event.FindByID(501).Status.ToString() });
                Assert.True(stayedOpen);
                Assert.Equal(1L, before);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(8900L, EventViewerTests.Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D1'"));
                Assert.Equal(new[] { "8900", "8900" }, statuses);
                Assert.Equal(8900L, EventViewerTests.Db("SELECT Status FROM Event WHERE ID = 501"));
            });
        }

        [Fact]
        public void ClosingWithoutCompletingLeavesTheDocumentOpen()
        {
            UI.Run(() =>
            {
                // This button closes the dialog without completing, so the result is not OK and
                // D1's status stays 1.
                DialogResult? result = OpenDocument(null, "D1", (f, ev) => UI.Call(f, "simpleButton3_Click", null, EventArgs.Empty));
                Assert.NotEqual(DialogResult.OK, result);
                Assert.Equal(1L, EventViewerTests.Db("SELECT Status FROM Event_Task_Document WHERE ID = 'D1'"));
            });
        }
    }
}
