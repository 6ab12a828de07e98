/*
 * Shows procedure material in the side panel, keeps a "Recent" tile for the open event, and reacts
 * when a document link is opened from the document list. LoadSOP picks one tab of xtraTabControl3
 * from its flags or from the file extension, then expands the split container so the panel shows.
 * CreateTile looks up the event's tile by the ID in the first row of DS_Event.Event and builds it
 * when there is none. The link handler opens FRM_DocView modally. On OK it reloads DS_Event, sets
 * tasks and events whose documents have all reached status 8900 to 8900, and saves tasks before
 * events.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    public partial class EventViewer
    {
        //====================================================================================
        // Shows a procedure text, a video or a document in the side panel's viewer for its type
        //====================================================================================
        private void LoadSOP(string Dest, bool istext = false, bool isvideo = false)
        {
            try
            {
                progressPanel2.Visible = true;
                progressPanel2.Refresh();
                // The earlier video is stopped and the browser is blanked before any branch runs,
                // so earlier content does not keep playing or showing behind the new tab.
                axWindowsMediaPlayer1.close();
                webBrowser1.Url = new Uri("about:blank");
                // The order of the checks matters: istext wins over isvideo, and the file
                // extension is only read when both flags are false. Dest is HTML in the first case
                // and a path or URL in the others.
                if (istext)
                {
                    xtraTabControl3.SelectedTabPageIndex = 0;
                    SOP_Text.HtmlText = Dest;
                    SOP_Text.Refresh();
                }
                else if (isvideo)
                {
                    axWindowsMediaPlayer1.URL = Dest;
                    xtraTabControl3.SelectedTabPageIndex = 6;
                    axWindowsMediaPlayer1.BringToFront();
                    axWindowsMediaPlayer1.Visible = true;
                    axWindowsMediaPlayer1.Refresh();
                }
                else if (Pdf.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    pdfViewer1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 2;
                }
                else if (Excel.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    spreadsheetControl1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 3;
                }
                else if (Word.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    richEditControl2.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 4;
                }
                else
                {
                    webBrowser1.Navigate(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 5;
                }
                // The split starts collapsed, so the panel is only shown once content has been
                // loaded into it.
                splitContainerControl1.Collapsed = false;
                splitContainerControl1.Refresh();
                progressPanel2.Visible = false;
                xtraTabControl3.Refresh();
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //====================================================================================
        // The Recent tile and document of this event (found, or made like the start makes them)
        //====================================================================================
        private Document CreateTile()
        {
            // Any exception is swallowed by the catch below, and the method then returns whatever
            // newDoc holds: null if no tile was found or built.
            Tile newTile = null;
            Document newDoc = null;
            try
            {
                // This throws when DS_Event.Event has no rows, which gives a null result.
                string id = DS_Event.Event.Rows[0]["ID"].ToString();
                // The loop does not break, so if several tiles match, the last one wins.
                foreach (Tile item in (M_Viewer.Container.Components[3] as TileContainer).Items)
                {
                    if (item.Tag != null && item.Document.Tag.ToString() == id)
                    {
                        newTile = item;
                        newDoc = newTile.Document;
                    }
                }
                if (newTile == null)
                {
                    M_Viewer.BeginUpdate();
                    newTile = new Tile();
                    Document doc = new Document();
                    // Name, ControlName and both Tags all carry the event ID, so the lookup above
                    // finds this tile on the next call instead of adding a second one.
                    newTile.Name = id;
                    doc.ControlName = id;
                    doc.ControlTypeName = "RalvaLio.EventViewer";
                    doc.Caption = DS_Event.Event.Rows[0]["Subject"].ToString();
                    doc.Tag = id;
                    newTile.Group = "Recent";
                    newTile.Tag = id;
                    newTile.Properties.ItemSize = TileItemSize.Medium;
                    newTile.Properties.FrameAnimationInterval = 5100;
                    // One animated frame is added per equipment image whose file exists. For
                    // example, image row ID 42 is read from ImageDirectory\42.jpg. Missing files
                    // are skipped, and with none the tile keeps only its text element.
                    foreach (DataRow dr in DS_Event.Equipment_Image.Rows)
                    {
                        // If the ImageDirectory domain value is not set, Path.Combine throws on
                        // null and the tile is not added.
                        string image = Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["ID"] + ".jpg");
                        if (File.Exists(image))
                        {
                            TileItemFrame frame = new TileItemFrame();
                            frame.UseText = true;
                            frame.UseBackgroundImage = true;
                            frame.Text = doc.Caption;
                            frame.Text4 = dr["Tag"].ToString();
                            frame.BackgroundImage = PCImage.Camera.LoadPicture(image);
                            newTile.Frames.Add(frame);
                        }
                    }
                    newTile.Elements.Add(new TileItemElement { Text = doc.Caption });
                    newTile.Document = doc;
                    M_Viewer.Tiles.Add(newTile);
                    M_Viewer.Documents.Add(doc);
                    M_Viewer.EndUpdate();
                    newDoc = doc;
                }
            }
            catch
            {
            }
            return newDoc;
        }

        //====================================================================================
        // All documents: a document's link opens it in FRM_DocView; on OK the lists are
        // reloaded and tasks and event roll up to 8900 when all their documents are complete
        //====================================================================================
        private void repositoryItemHyperLinkEdit10_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Marking the event handled keeps the hyperlink editor from opening the link itself;
            // the value is used as a document ID for the dialog instead.
            e.Handled = true;
            FRM_DocView newForm = null;
            try
            {
                newForm = new FRM_DocView(e.EditValue.ToString());
                if (newForm.ShowDialog() == DialogResult.OK)
                {
                    // Refilling picks up the statuses the dialog saved before the roll-up below
                    // reads them.
                    DA_Document.Fill(DS_Event);
                    foreach (DataRow dr in DS_Event.Event.Rows)
                    {
                        bool eventComplete = true;
                        foreach (DataRow dr1 in DS_Event.Event_Task.Select(string.Format("Event_ID={0}", dr["ID"])))
                        {
                            bool taskComplete = true;
                            foreach (DataRow dr2 in DS_Event.Event_Task_Document.Select(string.Format("Task_ID={0}", dr1["ID"])))
                            {
                                // A single document below 8900 holds back both its task and its
                                // event. For example, documents at 8900 and 100 leave the task
                                // unchanged. A task with no documents counts as complete, and so
                                // does an event with no tasks.
                                if (int.Parse(dr2["Status"].ToString()) < 8900)
                                {
                                    taskComplete = false;
                                    eventComplete = false;
                                }
                            }
                            // Statuses are only ever raised to 8900 here, never lowered.
                            if (taskComplete)
                            {
                                dr1["Status"] = 8900;
                                dr1.EndEdit();
                            }
                        }
                        if (eventComplete)
                        {
                            dr["Status"] = 8900;
                            dr.EndEdit();
                        }
                    }
                    // Tasks are written before events. If the event update fails, the task changes
                    // are already saved and the error is shown by the catch.
                    DA_Event_Task.Update(DS_Event);
                    DA_Event.Update(DS_Event);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred viewing the document\r\nError: " + ex.Message, "View Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // newForm is null when the constructor threw. Otherwise the dialog is closed and
                // disposed on every path.
                if (newForm != null)
                {
                    newForm.Close();
                    newForm.Dispose();
                }
            }
        }
    }
}
