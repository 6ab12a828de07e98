/*
 * This code drives the side panel of an event screen and its report tab. When the focused document
 * row changes, it either renders the row's stored SOP HTML or fetches the linked knowledge-base
 * article through DataServicesClient. It then hands text, a file or a media path to LoadSOP, which
 * picks a page of xtraTabControl3. Link cells open modal dialogs for documents, tasks, jobs and
 * issues, and after the document dialog returns OK the task and event statuses are recomputed and
 * saved. Buttons drive crystalReportViewer1, and one exports a document pack PDF for the external
 * OUTLOOK program. CreateTile finds or adds an M_Viewer tile and document for the current event.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking.Helpers;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Customization;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Util;
using DevExpress.XtraLayout;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Buttons;
using RalvaLio.DataServices;

namespace RalvaLio
{
    public partial class EventGeneric : BaseModule
    {
        #region "Event Generic"
        /// <summary>
        /// Only rows with an SOP_Text or KB_LINK value change the panel; any other row leaves the
        /// previous content showing. When both are set, SOP_Text wins and no service call is made.
        /// </summary>
        private void gridView3_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The null check covers handles that have no data row behind them.
            DataRow dr = gridView3.GetDataRow(e.FocusedRowHandle);

            if (dr != null)
            {
                if (dr["KB_LINK"] != DBNull.Value || dr["SOP_Text"]!=DBNull.Value)
                {
                    // Any playing media is stopped and the browser is blanked before the new
                    // content is chosen, so the earlier row's video or page does not stay active
                    // behind it.
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");

                    if (dr["SOP_Text"] != DBNull.Value)
                    {
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        // Passing istext as true makes LoadSOP treat the value as HTML for
                        // SOP_Text rather than as a path.
                        LoadSOP(dr["SOP_Text"].ToString(), true);
                        this.SOP_Text.Refresh();
                    }
                    else
                    {
                     

                        // SOP_Text is cleared first, so a failed lookup does not leave the
                        // previous row's SOP on the text tab.
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        SOP_Text.HtmlText = string.Empty;

                        // The progress panel is shown and the tab repainted before the blocking
                        // service call on the UI thread, so the user sees it while waiting.
                        progressPanel2.Visible = true;
                        xtraTabControl3.SelectedTabPage.Refresh();
                        DataServicesClient client = null;
                        try
                        {
                            // The settings are read again from service.config in the application
                            // base directory on every lookup.
                            Settings SystemSettings = new Settings($@"{AppDomain.CurrentDomain.SetupInformation.ApplicationBase}service.config");
                            // The Report Server setting is checked before any client is created.
                            // If the check fails, a notice goes onto the text tab and no service
                            // call is made.
                            if (Utils.CheckServer(SystemSettings.GetString(@"Report Server"), 1000))
                            {
                                client = new DataServicesClient();
                                client.Open();

                                //Check Connection
                                if (client.TestConnection())
                                {
                                    DataSet kbArticle = client.RequestData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), $@"{Environment.UserDomainName}\{Environment.UserName}", "KNOWLEDGEBASE_Article", $@"KNOWLEDGE_BASE_Article.ID={dr["KB_Link"]}");
                                    // An empty result table makes Rows[0] throw, which ends in the
                                    // link error message below.
                                    DataRow drD = kbArticle.Tables["KNOWLEDGEBASE_Article"].Rows[0];
                                    // Content_Type 1 fills the article labels and notes on tab 1,
                                    // and 10 or 20 load the first attachment by file extension.
                                    // 100 loads the attachment as video on tab 6. Any other value
                                    // shows nothing beyond the cleared text tab.
                                    switch (int.Parse(drD["Content_Type"].ToString()))
                                    {
                                        case 1:
                                            Lab_Category.Text = drD["Cat_Description"].ToString();
                                            lab_Type.Text = drD["Type_Description"].ToString();
                                            lab_Subject.Text = drD["Subject"].ToString();
                                            lab_Ref.Text = drD["Reference"].ToString();
                                            // Published is parsed with the current culture and
                                            // shown as a short date without its time.
                                            lab_Published.Text = DateTime.Parse(drD["Published"].ToString()).Date.ToShortDateString();
                                            this.richEditControl3.HtmlText = drD["Notes"].ToString();
                                            xtraTabControl3.SelectedTabPageIndex = 1;
                                            break;
                                        case 10:
                                            // The attachment table must come back in the same data
                                            // set; only its first row is used.
                                            DataRow drD1 = kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(drD1["FileName"].ToString());
                                            break;
                                        case 20:
                                            DataRow drD2 = kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(drD2["FileName"].ToString());
                                            break;
                                        case 100:
                                            DataRow drD3 = kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(drD3["FileName"].ToString(),false,true);
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                xtraTabControl3.SelectedTabPageIndex = 0;
                                SOP_Text.HtmlText = "<b>Unable to reach the Knowledge Base Server</b>";
                                this.SOP_Text.Refresh();
                            }

                            xtraTabControl3.SelectedTabPage.Refresh();
                            xtraTabControl3.Refresh();
                        }
                        catch (Exception ex)
                        {
                            // Every failure in the lookup ends here, including a bad AppID,
                            // missing rows or tables, unparsable Content_Type and service errors.
                            // The exception text itself is not shown.
                            MessageBox.Show($"An error occurred displaying document or link{Environment.NewLine}Please report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Only a client that reached the Opened state is closed here; a client
                            // in any other state is not closed by this block.
                            if (client != null && client.State == CommunicationState.Opened)
                            {
                                client.Close();
                            }
                            // The progress panel is hidden on every path, including after an
                            // error.
                            progressPanel2.Visible = false;
                        }
                        
                    }

                    
                }
            }
        } 
        private void SOPLink_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // This expands the document side of the split so the viewer is visible again.
            splitContainerControl1.Collapsed = false;
            splitContainerControl1.Refresh();
        }
        private void GHyperLinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                e.Handled = true;
                string temp;
                // The editor's Handled flag takes DownloadFile's result, and temp receives the
                // local path of the downloaded copy.
                e.Handled= DownloadFile(e.EditValue.ToString(), out temp);
                // The file is shown only when the download reported success and the local file
                // actually exists.
                if (e.Handled && System.IO.File.Exists(temp))
                {
                    LoadSOP(temp);
                }
                    
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred displaying document or link{Environment.NewLine}Please report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressPanel2.Visible = false;
                // Handled is forced back to true whatever DownloadFile returned, so the editor
                // never opens the raw link itself.
                e.Handled = true;
            }
        }
        #endregion
     
        private void gridView3_RowUpdated(object sender, RowObjectEventArgs e)
        {
            try
            {
                // Each committed row edit in gridView3 is written straight to the database through
                // DA_Document_Attributes. A failure is only reported and does not stop the grid.
                this.DA_Document_Attributes.Update(DS_Job);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred saving the document\r\nError: {0}", ex.Message), "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Dest is HTML when istext is set and a media URL or path when isvideo is set; otherwise
        /// its extension picks the viewer. Pdf, Excel and Word are matched against the extension
        /// with its dot, upper-cased. For example, "C:\docs\Plan.pdf" gives ".PDF" and opens on tab
        /// 2, and a URL with no matched extension goes to the browser on tab 5.
        /// </summary>
        private void LoadSOP(string Dest, bool istext = false, bool isvideo=false)
        {
            try
            {
                progressPanel2.Visible = true;
                progressPanel2.Refresh();
                // Earlier media and pages are stopped before switching, as in the focus handler,
                // because LoadSOP is also called directly from link cells.
                axWindowsMediaPlayer1.close();
                webBrowser1.Url = new Uri("about:blank");
                if (istext)
                {
                    xtraTabControl3.SelectedTabPageIndex = 0;
                    SOP_Text.HtmlText = Dest;
                    this.SOP_Text.Refresh();
                }
                else if (isvideo)
                {

                    axWindowsMediaPlayer1.URL=Dest;
                    
                    xtraTabControl3.SelectedTabPageIndex = 6;
                    axWindowsMediaPlayer1.BringToFront();
                    axWindowsMediaPlayer1.Visible = true;
                    axWindowsMediaPlayer1.Refresh();
                }
                else if (Pdf.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    pdfViewer1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 2;
                    // Button 1 of the panel is checked only for the PDF, spreadsheet and rich-text
                    // viewers. Text, video and browser content leave it as it was.
                    windowsUIButtonPanel3.Buttons[1].Properties.Checked = true;
                }
                else if (Excel.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    spreadsheetControl1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 3;
                    windowsUIButtonPanel3.Buttons[1].Properties.Checked = true;
                }
                else if (Word.Contains(Path.GetExtension(Dest).ToUpper()))
                {
                    richEditControl3.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 4;
                    windowsUIButtonPanel3.Buttons[1].Properties.Checked = true;
                }
                else
                {
                    webBrowser1.Navigate(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 5;
                }
                // The split is expanded whatever the button state was, so loaded content is never
                // hidden behind a collapsed panel.
                splitContainerControl1.Collapsed = false;
                splitContainerControl1.Refresh();
                progressPanel2.Visible = false;
                progressPanel2.Refresh();
                xtraTabControl1.Refresh();
                xtraTabControl3.Refresh();
                xtraTabControl3.SelectedTabPage.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred displaying document or link{Environment.NewLine}Please report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
      
        #region Panel Handling

        private void windowsUIButtonPanel3_ButtonChecked(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            // The split is expanded and focus is moved to -1 and back to the same handle. This
            // makes gridView3 raise FocusedRowChanged again and reload the current row's content.
            // Any error is discarded.
            try { 
                splitContainerControl1.Collapsed = false;
                int t = gridView3.FocusedRowHandle;
                gridView3.FocusedRowHandle = -1;
                gridView3.FocusedRowHandle = t;
                splitContainerControl1.Refresh();
            }
            catch { }
        }

        private void windowsUIButtonPanel3_ButtonUnchecked(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            try { 
                // This mirrors ButtonChecked but collapses the split before re-raising the focus
                // change for the current row.
                splitContainerControl1.Collapsed = true;
                int t = gridView3.FocusedRowHandle;
                gridView3.FocusedRowHandle = -1;
                gridView3.FocusedRowHandle = t;
                splitContainerControl1.Refresh();
            }
            catch { }
        }
        #endregion

        private void pdfViewer1_ZoomChanged(object sender, PdfZoomChangedEventArgs e)
        {
            // The viewer is repainted after each zoom change.
            pdfViewer1.Refresh();
        }

        private void pdfViewer1_ScrollPositionChanged(object sender, PdfScrollPositionChangedEventArgs e)
        {
            // The viewer is repainted after each scroll change.
            pdfViewer1.Refresh();
        }

        private void pdfViewer1_CurrentPageChanged(object sender, PdfCurrentPageChangedEventArgs e)
        {
            // The viewer is repainted after each page change.
            pdfViewer1.Refresh();
        }

        private void xtraTabControl1_Resize(object sender, EventArgs e)
        {
            // The split orientation follows the form's own size rather than the tab control's. For
            // example, a 1200 by 800 form sets Horizontal to true and a 700 by 900 one sets it to
            // false.
            splitContainerControl1.Horizontal = this.Width > this.Height;

        }

        private void repositoryItemHyperLinkEdit10_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // Handled is set first so the editor never tries to open the value as a link on its
            // own.
            e.Handled = true;
            FRM_EJob_DocView newForm=null;
            try
            {
                newForm = new FRM_EJob_DocView(e.EditValue.ToString());
                if (newForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // After the dialog returns OK, documents are refilled in place. The
                    // task-document table is emptied before refilling, so it holds only the rows
                    // now in the database.
                    DA_Document.Fill(DS_Job);
                    DS_Job.Event_Task_Document.Clear();
                    DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");

                    // Statuses are recomputed for every loaded event, not just the one whose
                    // document changed. Tasks and events that are not complete keep whatever
                    // status they had; nothing is lowered here.
                    foreach (DataRow dr in DS_Job.Event.Rows)
                    {
                        bool eventComplete = true;
                        // The filter text is built from each event's ID, and the inner loop does
                        // the same with each task ID.
                        foreach (DataRow dr1 in DS_Job.Event_Task.Select($"Event_ID={dr["ID"]}"))
                        {
                            bool taskComplete = true;
                            foreach (DataRow dr2 in DS_Job.Tables["Event_Task_Document"].Select($"Task_ID={dr1["ID"]}"))
                            {
                                // A task counts as complete only when every linked document has a
                                // status of 8900 or more. For example, statuses 8900 and 5000
                                // leave the task unchanged. A task with no documents keeps taskComplete
                                // true, so it is marked 8900.
                                if (int.Parse(dr2["Status"].ToString()) < 8900)
                                {
                                    taskComplete = false;
                                    // Any incomplete document also blocks the parent event. An
                                    // event with no tasks keeps eventComplete true and is marked 8900.
                                    eventComplete = false;
                                }
                            }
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
                    // Tasks are saved before events, so both status changes reach the database in
                    // one pass. An error after the first update leaves only the task changes
                    // saved.
                    DA_Tasks.Update(DS_Job);
                    DA_Event.Update(DS_Job);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred viewing the document{Environment.NewLine}Error: {ex.Message}", "View Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (newForm != null)
                {
                    // The dialog is closed and disposed whether or not it returned OK or threw.
                    newForm.Close(); newForm.Dispose();
                }
            }
        }

        private void simpleButton17_Click(object sender, EventArgs e)
        {
            FRM_EJob_TaskAdd newForm = null;
            try
            {
                // The dialog receives m_Job. On OK, events, task documents, tasks and documents
                // are all refilled so the grid shows the new task with its links.
                newForm = new FRM_EJob_TaskAdd(m_Job);
                if (newForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    DA_Event.Fill(DS_Job);
                    DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");
                    DA_Tasks.Fill(DS_Job);
                    DA_Document.Fill(DS_Job);
                    gridControl9.RefreshDataSource();
                    xtraTabControl1.Refresh();
                    xtraTabControl1.SelectedTabPage.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred adding the task{Environment.NewLine}Error: {ex.Message}", "Task Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (newForm != null)
                {
                    newForm.Close(); newForm.Dispose();
                }
            }

        }

        private void repositoryItemHyperLinkEdit5_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            FRM_HJob newForm=null;
            try
            {
                e.Handled = true;
                // The job dialog gets the link value as the job key and the module's connection
                // string, and runs modally.
                newForm = new FRM_HJob(e.EditValue.ToString(), DbConnection.ConnectionString);
                newForm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"An error occurred viewing the job{Environment.NewLine}Error: {ex.Message}", "View Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (newForm != null)
                {
                    newForm.Close(); newForm.Dispose();
                }
            }
        }

        private void repositoryItemHyperLinkEdit7_OpenLink(object sender, OpenLinkEventArgs e)
        {
            e.Handled = true;
            // The link value must parse as a long. This handler has no try block, so parse or
            // dialog exceptions are not caught here.
            FRM_HViewIssue _issue = new FRM_HViewIssue(long.Parse(e.EditValue.ToString()), DbConnection.ConnectionString);
            _issue.ShowDialog();
            _issue.Dispose();
        }

        private void layoutView3_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // The unbound image comes from ImageDirectory, named by the row ID plus .jpg; for
            // example, ID 42 gives "42.jpg". When the file is missing, e.Value is left unset.
            string t_image = Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), $"{(e.Row as DataRowView)[@"ID"]}.jpg");
            if (File.Exists(t_image))
                e.Value = System.Drawing.Image.FromFile(t_image);
        }

        private void simpleButton28_Click(object sender, EventArgs e)
        {
            // The index never goes below 0, so repeated clicks stay at the first entry of t_zoom.
            if (t_zoomindex > 0) t_zoomindex--;
            crystalReportViewer1.Zoom(t_zoom[t_zoomindex]);
        }

        private void simpleButton27_Click(object sender, EventArgs e)
        {
            // The index stops at the last entry; with five entries it never passes 4, so t_zoom is
            // never read out of range.
            if (t_zoomindex < t_zoom.Length - 1) t_zoomindex++;
            crystalReportViewer1.Zoom(t_zoom[t_zoomindex]);
        }

        private void simpleButton29_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.ShowFirstPage();
        }

        private void simpleButton30_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.ShowPreviousPage();
        }

        private void simpleButton31_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.ShowNextPage();
        }

        private void simpleButton32_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.ShowLastPage();
        }

        private void simpleButton23_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.PrintReport();
        }

        private void simpleButton25_Click(object sender, EventArgs e)
        {
            // The viewer's progress animation runs for the whole export and is switched off in
            // finally.
            crystalReportViewer1.ShowProgressAnimation(true);
            try
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = null;
                using (rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument())
                {
                    // The pack report loads from ReportDirectory and reuses the viewer's selection
                    // formula, so the PDF covers the same records as the report on screen.
                    rpt.Load($@"{AppDomain.CurrentDomain.GetData("ReportDirectory")}\Job-DocumentPack.rpt");
                    rpt.RecordSelectionFormula = crystalReportViewer1.SelectionFormula;
                    string pack = Path.Combine((string)AppDomain.CurrentDomain.GetData("TempDirectory"), "DocumentPack.pdf");
                    if (!Directory.Exists(Path.GetDirectoryName(pack)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(pack));
                    }
                    // An older DocumentPack.pdf is deleted before the export. If that file is
                    // still held open, the delete throws and the error message is shown.
                    if (System.IO.File.Exists(pack))
                    {
                        System.IO.File.Delete(pack);
                    }
                    // The first logon entry of the viewer supplies the credentials, so the viewer
                    // must already have at least one entry.
                    rpt.SetDatabaseLogon(crystalReportViewer1.LogOnInfo[0].ConnectionInfo.UserID, crystalReportViewer1.LogOnInfo[0].ConnectionInfo.Password);
                    rpt.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, pack);
                    // Process.Start returns at once, and the using block then disposes the report.
                    // The exported PDF stays in TempDirectory for the launched OUTLOOK program.
                    System.Diagnostics.Process.Start(@"OUTLOOK", $"/a \"{pack}\"");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred e-mailing the document pack\r\nError: {0}", ex.Message), "Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                crystalReportViewer1.ShowProgressAnimation(false);
            }

        }

        private void simpleButton33_Click(object sender, EventArgs e)
        {
            crystalReportViewer1.ExportReport();
        }

        /// <summary>
        /// The tile container is taken as component index 3 of M_Viewer's container. The method
        /// looks for a tile whose document tag matches the first event's ID, and the last match
        /// wins. If none matches, it adds a tile to the Recent group, with its document, in one
        /// update batch. Any exception is swallowed, and the result is then null or whatever was
        /// found before the error.
        /// </summary>
        private Document CreateTile()
        {
            Tile newTile=null;
            Document newDoc=null;
            try
            {
                foreach (Tile item in (M_Viewer.Container.Components[3] as TileContainer).Items)
                {
                    if (item.Tag != null && item.Document.Tag.ToString() == DS_Job.Event.Rows[0]["ID"].ToString())
                    {
                        newTile = item;
                        newDoc = newTile.Document;
                    }
                }



                if (newTile == null)
                {
                    // EndUpdate runs in finally so the viewer is not left in update mode if
                    // building the tile throws.
                    M_Viewer.BeginUpdate();

                    newTile = new Tile();
                    Document doc = new Document();
                    try
                    {
                        newTile.Name = DS_Job.Event.Rows[0]["ID"].ToString();
                        doc.ControlName = newTile.Name;
                        doc.ControlTypeName = "RalvaLio.EventGeneric";
                        doc.Caption = DS_Job.Event.Rows[0]["Subject"].ToString();
                        doc.Tag = DS_Job.Event.Rows[0]["ID"].ToString();
                        newTile.Group = "Recent";

                        // The tile Tag and the document Tag both hold the event ID; the search
                        // loop above relies on these values to find the tile again next time.
                        newTile.Tag = DS_Job.Event.Rows[0]["ID"].ToString();
                        newTile.Properties.ItemSize = TileItemSize.Medium;
                        newTile.Properties.FrameAnimationInterval = 5100;
                        newTile.Properties.BackgroundImageAlignment = TileItemContentAlignment.MiddleLeft;
                        newTile.Properties.BackgroundImageScaleMode = TileItemImageScaleMode.Squeeze;
                        TileItemElement textElement1 = new TileItemElement();

                        // Adds one animated frame per equipment image. A frame whose image file is
                        // missing keeps its text and has no picture.
                        foreach (DataRow dr in DS_Job.Equipment_Image.Rows)
                        {
                            TileItemFrame frame1 = new TileItemFrame();
                            string t_image = Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), $"{dr["ID"]}.jpg");
                            frame1.AnimateBackgroundImage = true;
                            frame1.UseText = true;
                            frame1.AnimateBackgroundImage = true;
                            frame1.UseBackgroundImage = true;
                            frame1.UseText = true;
                            frame1.Text = $"<backcolor=0,0,0><size=+4>{DS_Job.Event.Rows[0]["Subject"]}</size>";
                            frame1.Text4 = $"<backcolor=108,189,69> {dr["Tag"]}";
                            frame1.BackgroundImage = File.Exists(t_image) ? PCImage.Camera.LoadPicture(t_image) : null;
                            newTile.Frames.Add(frame1);
                        }

                        newTile.Elements.Add(textElement1);

                        newTile.Document = doc;
                        newDoc = doc;
                        M_Viewer.Tiles.Add(newTile);
                        M_Viewer.Documents.Add(doc);
                    }
                    finally
                    {
                        M_Viewer.EndUpdate();
                    }
                    // Manager.Update runs after EndUpdate so the new tile and document are laid
                    // out.
                    M_Viewer.Manager.Update();
                    newDoc = doc;
                }
            }
            catch { }
            return newDoc;
        }

        private void LogStatusChange(string RecordType, string RecordIdentifier, short Status)
        {
            try
            {
                DbConnection.Open();
            }
            catch (Exception) {
            }
            finally
            {
                if (DbConnection.State != ConnectionState.Closed)
                {
                    DbConnection.Close();
                }
            }
        }

        private void textEdit4_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void labelControl23_Click(object sender, EventArgs e)
        {

        }

        private void labelControl25_Click(object sender, EventArgs e)
        {

        }

        private void textEdit3_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void gridControl11_Click(object sender, EventArgs e)
        {

        }

        private void labelControl1_Click(object sender, EventArgs e)
        {

        }

        private void panelControl1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void simpleButton13_Click_1(object sender, EventArgs e)
        {
            // This switches the main tab control to its page at index 2.
            xtraTabControl1.SelectedTabPageIndex = 2;
        }

        private void richEditControl4_Leave(object sender, EventArgs e)
        {
            // Leaving the editor commits the first event row and saves it through DA_Event. This
            // requires at least one loaded event row, and any save error is not caught here.
            DS_Job.Event[0].EndEdit();
            DA_Event.Update(DS_Job);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components created by the designer are disposed only on an explicit dispose, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
