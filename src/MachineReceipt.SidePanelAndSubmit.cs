/*
 * Handles the machine receipt screen's procedure side panel and its submission. Focusing a grid
 * row loads that row's standard operating procedure into a tabbed side panel, either from inline
 * text or from a knowledge base article fetched over the data service, and LoadSOP picks the
 * viewer tab from the content kind or the file extension. The panel buttons expand or collapse the
 * split container and then re-focus the current row so the focus handler reloads the content. The
 * submit button checks the server, sends the receipt DataSet and its images, stamps a status on
 * the Event, Event_Task and Event_Task_Document rows, writes them through the data adapters and
 * adds a tile for the new event to the tile view.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ServiceModel;
using System.Net.Security;
using System.IO;
using System.Drawing.Drawing2D;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace RalvaLio
{
    //- This Module provides the ability to produce machine receipt events locally and for sync to WEPPM applications
    public partial class MachineReceipt : BaseModule
    {
        #region Form Events

        //Reset lookup filter when closing.
        private void GLookUpEdit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            // Clearing the filter on close means the next lookup opens on the full list; a missing
            // table or view throws, and that is swallowed.
            try { this.DS_Receipt.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Empty; }
            catch {}
        }

        //Save data and post as well as update the current row. This fixes the problem that checkbox control doesn't
        //properly update its value.
        private void repositoryItemToggleSwitch1_EditValueChanged(object sender, EventArgs e)
        {          
            try
            {
                // BeginDataUpdate and EndDataUpdate bracket the post so the grid refreshes once;
                // the finally ends the update even when PostEditor or UpdateCurrentRow throws.
                gridView3.BeginDataUpdate();
                gridView3.PostEditor();
                gridView3.UpdateCurrentRow();
            }
            catch { }
            finally{ gridView3.EndDataUpdate(); }
        }

        //Time edit open drop down on button click
        private void GTimeEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // A sender that is not a TimeEdit gives null here, and the resulting exception is
            // swallowed.
            try { (sender as DevExpress.XtraEditors.TimeEdit).ShowPopup(); }
            catch { }
        }

        //Time edit convert input to HH:MM AM/PM on editvalue change.
        private void GTimeEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime temp;
                // A null NewValue throws on ToString and is swallowed, leaving the value
                // unchanged; text that does not parse as a date or time is also left as typed.
                if (DateTime.TryParse(e.NewValue.ToString(), out temp))
                {
                    // Only the time of day is kept, written in TimeSpan form: "2:30 PM" parses to
                    // 14:30, so the stored value becomes "14:30:00".
                    e.NewValue = temp.TimeOfDay.ToString();
                }
            }
            catch { }
        }

        //Ok,NA,N/A button press
        private void GMultiChoice1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                // Posting right after setting EditValue pushes the chosen caption into the row
                // before the current row is committed below.
                gridView3.PostEditor();
                // Every button of the repository item is reset to black and only the pressed one
                // turned blue, so exactly one choice shows as selected.
                foreach (DevExpress.XtraEditors.Controls.EditorButton t in GMultiChoice1.Buttons)
                {
                    t.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }
        
        //Pass or Fail button press
        private void GPDIMultiChoice_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();
                // Same single-selection colouring as the Ok/NA handler, applied to the Pass/Fail
                // buttons.
                foreach (DevExpress.XtraEditors.Controls.EditorButton t in GPDIMultiChoice.Buttons)
                {
                    t.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        //Update Standard Operating Procedures
        private void gridView3_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
          // A group row or an invalid handle returns null here, and nothing is loaded.
          DataRow dr = gridView3.GetDataRow(e.FocusedRowHandle);
            // Content loads only while the side panel is expanded; the panel button handlers
            // re-focus the row to trigger this handler once the panel opens.
            if(dr != null && splitContainerControl1.Collapsed == false)
            {
                // Inline SOP text wins over a knowledge base link when a row has both; a row with
                // neither leaves the panel showing whatever it held before.
                if (dr["KB_LINK"] != DBNull.Value || dr["SOP_Text"] != DBNull.Value)
                {
                    // Closing the player and blanking the browser stops the previous row's media
                    // or page before new content replaces it.
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");

                    if (dr["SOP_Text"] != DBNull.Value)
                    {
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        // With istext set, LoadSOP puts the raw column value into SOP_Text as
                        // HTML.
                        LoadSOP(dr["SOP_Text"].ToString(), true);
                        SOP_Text.Refresh();
                    }
                    else
                    {
                       
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        SOP_Text.HtmlText = string.Empty;
                        progressPanel2.Visible = true;
                        xtraTabControl3.SelectedTabPage.Refresh();
                        //Open Connection to service
                        DataServices.DataServicesClient c = null;
                        try
                        {
                            //Set Proper WebSettings.
                            Settings WebSettings = new Settings(String.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

                            //Ok, we can reach the server, so request the article.
                            if (Utils.CheckServer(WebSettings.GetString("Report Server"), 1000))
                            {

                                c = new DataServices.DataServicesClient();
                                c.Open();
                                //Check for proper communication.
                                if (c.TestConnection())
                                {
                                    DataSet KB;
                                    KB = c.RequestData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "KNOWLEDGEBASE_Article", string.Format("KNOWLEDGE_BASE_Article.ID={0}", dr["KB_Link"]));
                                    // No matching article leaves the table empty, so Rows[0]
                                    // throws and the user sees the broken link message.
                                    DataRow article = KB.Tables["KNOWLEDGEBASE_Article"].Rows[0];
                                    // A Content_Type outside the four cases below selects nothing
                                    // and leaves the blanked text tab showing.
                                    switch (int.Parse(article["Content_Type"].ToString()))
                                    {
                                        case 1: //Text
                                            Lab_Category.Text = article["Cat_Description"].ToString();
                                            lab_Type.Text = article["Type_Description"].ToString();
                                            lab_Subject.Text = article["Subject"].ToString();
                                            lab_Ref.Text = article["Reference"].ToString();
                                            // The published value is re-parsed and shown as a
                                            // short date in the current culture, dropping the
                                            // time.
                                            lab_Published.Text = DateTime.Parse(article["Published"].ToString()).Date.ToShortDateString();
                                            richEditControl1.HtmlText = article["Notes"].ToString();
                                            // Tab page 1 holds the article labels and rich text
                                            // filled above.
                                            xtraTabControl3.SelectedTabPageIndex = 1;
                                            break;
                                        case 10: //Word
                                            // Word and Excel articles load their first
                                            // attachment's FileName through LoadSOP, which picks
                                            // the viewer from the extension.
                                            LoadSOP(KB.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString());
                                            
                                            break;
                                        case 20: //Excel
                                            LoadSOP(KB.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString());                                             
                                            break;
                                        case 100://Link
                                            // Link articles are loaded with isvideo set, so the
                                            // FileName becomes the media player's URL on tab page
                                            // 6 rather than a browser page.
                                            LoadSOP(KB.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString(),false,true);
                                            break;
                                    }
                                }
                            }
                            else //User can't reach the server
                            {              
                                //Notify User -- Place error message in documentation
                                xtraTabControl3.SelectedTabPageIndex = 0;
                                SOP_Text.HtmlText = "<b>Unable to reach the Knowledge Base Server</b>";
                                SOP_Text.Refresh();
                            }

                            xtraTabControl3.SelectedTabPage.Refresh();
                            xtraTabControl3.Refresh();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // c stays null when the server check fails or the client could not be
                            // created; Close is called only in the Opened state because closing a
                            // faulted WCF channel throws.
                            if (c != null)
                            {
                                if (c.State == CommunicationState.Opened)
                                {
                                    c.Close();
                                }
                            }
                            // Hidden in the finally so the progress indicator clears on success,
                            // on an unreachable server and after an error alike.
                            progressPanel2.Visible = false;                                                               
                        }

                    }
                }
            }
        }

        //Open side panel with available attached SOP and procedure information.
        private void SOPLink_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            splitContainerControl1.Collapsed = false;
            splitContainerControl1.Refresh();
        }

        // Allow external links in the grid. Also added support for loading local SOP docs
        private void GHyperLinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            string DownLoadedFile;
            try
            {
                // Handled is set before the download so the editor does not also open the link
                // itself while the file is fetched.
                e.Handled = true;
                DownLoadedFile = e.EditValue.ToString();
                if (DownloadFile(e.EditValue.ToString(), out DownLoadedFile) == true)
                {
                    e.Handled = true;
                    // A successful download whose file is missing on disk loads nothing and shows
                    // no message.
                    if (System.IO.File.Exists(DownLoadedFile))
                        LoadSOP(DownLoadedFile);
                }
                // A failed download leaves the link to the editor's default handling.
                else {e.Handled = false;}
            }
            catch (Exception)
            {
                // Handled stays true after an exception, so the editor does not try the link again
                // once this message is shown.
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            finally
            {
                progressPanel2.Visible = false;
            }
        }

        //On row updated update document attribute information for grid view.
        private void gridView3_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // Each committed row change writes document attributes back through the adapter; any
            // error is discarded without notice.
            try { DA_Document_Attributes.Update(this.DS_Receipt); }
            catch { }
        }

        //Load and display documents in the SOP right panel.
        private void LoadSOP(string Dest, bool istext = false, bool isvideo = false)
        {
            // Every load starts from a clean panel: tab 0, empty text, the player closed and the
            // browser blanked, so stale content never stays behind the new one.
            xtraTabControl3.SelectedTabPageIndex = 0;
            xtraTabControl3.Refresh();
            SOP_Text.HtmlText = string.Empty;
            progressPanel2.Visible = true;
            progressPanel2.Refresh();
            axWindowsMediaPlayer1.close();
            webBrowser1.Url = new Uri("about:blank");

            // istext wins over isvideo when both are set; the extension checks run only when
            // neither flag is set.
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
                axWindowsMediaPlayer1.Visible = true;
                axWindowsMediaPlayer1.Refresh();
            }
            else if(Pdf.Contains(Path.GetExtension(Dest).ToUpper()))
            {
                pdfViewer1.LoadDocument(Dest);
                xtraTabControl3.SelectedTabPageIndex = 2;
                // Checking the panel button marks the side panel as visible for the file viewers
                // on tabs 2 to 4.
                windowsUIButtonPanel3.Buttons[1].Properties.Checked = true; //depressed button indicates it is visible                       
            }
            else if(Excel.Contains(Path.GetExtension(Dest).ToUpper()))
            {   spreadsheetControl1.LoadDocument(Dest);
                xtraTabControl3.SelectedTabPageIndex = 3;
                windowsUIButtonPanel3.Buttons[1].Properties.Checked = true;
            }
            else if(Word.Contains(Path.GetExtension(Dest).ToUpper()))
            {   richEditControl1.LoadDocument(Dest);
                xtraTabControl3.SelectedTabPageIndex = 4;
                windowsUIButtonPanel3.Buttons[1].Properties.Checked = true;
            }
            else
            { 
                // Anything without a known extension, including a plain URL, is handed to the web
                // browser on tab page 5.
                webBrowser1.Navigate(Dest);
                xtraTabControl3.SelectedTabPageIndex = 5;
            }
            // The panel is expanded after the load so a document opened from a grid link shows
            // even when the panel was collapsed.
            splitContainerControl1.Collapsed = false;
                
            splitContainerControl1.Refresh();
            progressPanel2.Visible = false;
            progressPanel2.Refresh();
            xtraTabControl1.Refresh();
            xtraTabControl3.Refresh();
            xtraTabControl3.SelectedTabPage.Refresh();
        } 

        //Open SOP panel
        private void windowsUIButtonPanel3_ButtonChecked(object sender, ButtonEventArgs e)
        {
            splitContainerControl1.Collapsed = false;  
            int tempHandle = gridView3.FocusedRowHandle;
            // Moving focus to -1 and back makes the grid raise FocusedRowChanged for the same row,
            // so the focus handler reloads the now visible panel.
            gridView3.FocusedRowHandle = -1;
            gridView3.FocusedRowHandle = tempHandle;
            splitContainerControl1.Refresh();
        }

        //Close SOP panel
        private void windowsUIButtonPanel3_ButtonUnchecked(object sender, ButtonEventArgs e)
        {
            splitContainerControl1.Collapsed = true;
            int tempHandle = gridView3.FocusedRowHandle;
            // The same re-focus runs after collapsing, but the focus handler loads nothing while
            // the panel is collapsed.
            gridView3.FocusedRowHandle = -1;
            gridView3.FocusedRowHandle = tempHandle;
            splitContainerControl1.Refresh();
        }

        //Document zoom change
        private void pdfViewer1_ZoomChanged(object sender, DevExpress.XtraPdfViewer.PdfZoomChangedEventArgs e)
        {
            // Each zoom, scroll and page change forces a repaint of the PDF viewer.
            pdfViewer1.Refresh();
        }

        //Document scroll position change
        private void pdfViewer1_ScrollPositionChanged(object sender, DevExpress.XtraPdfViewer.PdfScrollPositionChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }
        
        //Document page change
        private void pdfViewer1_CurrentPageChanged(object sender, DevExpress.XtraPdfViewer.PdfCurrentPageChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        //Screen resized
        private void xtraTabControl1_Resize(object sender, EventArgs e)
        {
            // Width and Height are the module's own size: at 1280 by 800 the panels sit side by
            // side, at 800 by 1280 they stack.
            splitContainerControl1.Horizontal = Width > Height;
        }

        /// <summary>
        /// Submits the receipt: a reachable server gets the DataSet, images and statuses written
        /// and a tile added, and an unreachable one only gets an error message.
        /// </summary>
        private void simpleButton6_Click(object sender, EventArgs e)
        {            
            //Open Connection to service
            DataServices.DataServicesClient c = null;

            //Set Proper WebSettings.
            Settings WebSettings = new Settings(String.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

            //Ok, we can reach the server, so submit the data.
            if (Utils.CheckServer(WebSettings.GetString("Report Server"), 1000))
            {
                // Reachability is checked against the "Report Server" setting, but the client
                // below connects to the "SyncWith" address.
                try
                {
                    memoEdit1.Visible = false;
                    progressPanel1.Visible = true;
                    labelControl2.Visible = true;
                    labelControl2.Text = "Connecting To Server...";
                    Refresh();

                    //Assign security and open connection to web service.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    // The callback accepts a server certificate only when validation reported no
                    // policy errors.
                    ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(
                    delegate(object se, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    { return sslPolicyErrors == SslPolicyErrors.None; }
                    );
                    c = new DataServices.DataServicesClient();
                    c.Endpoint.Address = new EndpointAddress(WebSettings.GetString("SyncWith"));
                    c.Open();

                    //Check for proper communication.
                    if (c.TestConnection())
                    {
                        //Try to submit to DB and catch any errors.
                        
                        labelControl2.Text = "Submitting Document...";
                        Refresh();
                        // The whole receipt DataSet goes up in one call; rows are marked 8999 only
                        // after it returns, so a throw here leaves them marked 8900 by the catch
                        // below.
                        // Sent as a plain DataSet: the service's serializer does not know the typed one.
                        DataSet Data = new DataSet("DS_Receipt");
                        // Merge copies the typed DataSet's tables and rows into the plain one
                        // named "DS_Receipt".
                        Data.Merge(DS_Receipt);
                        c.StoreData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EPDI-MachineReceiptStore", Data);

                        //Enable all tables on a successful store.
                        foreach (DataRow temp in DS_Receipt.Tables["Event"].Rows)
                        { temp["Status"] = 8999; temp.EndEdit(); }

                        // Any exception from here to the image loop, including a failed image
                        // upload after the 8999 stamp, lands in the catch and re-marks all three
                        // tables with 8900.
                        foreach (DataRow temp in DS_Receipt.Tables["Event_Task"].Rows)
                        { temp["Status"] = 8999; temp.EndEdit(); }

                        foreach (DataRow temp in DS_Receipt.Tables["Event_Task_Document"].Rows)
                        { temp["Status"] = 8999; temp.EndEdit(); }

                        // Equipment_Image rows get no status from either path; the catch marks
                        // only the three tables above.
                        foreach (DataRow dr in DS_Receipt.Equipment_Image.Rows)
                        {
                            // The image path is the ImageDirectory value, a backslash, the row ID
                            // and ".jpg", so ID 42 reads "<dir>\42.jpg"; a missing file makes
                            // ReadAllBytes throw into the catch.
                            string Img = String.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory"));
                            Img += dr["ID"].ToString();
                            Img += ".jpg";
                            labelControl2.Text = String.Format("Uploading image {0}...", dr["ID"]);
                            Refresh();

                            c.StoreImage(dr["ID"].ToString(), File.ReadAllBytes(Img));
                        }

                    }
                }
                catch (Exception)
                {                   
                    //Mark all tables as failed on an unsuccessful store.
                    foreach (DataRow temp in DS_Receipt.Tables["Event"].Rows)
                    { temp["Status"] = 8900; temp.EndEdit(); }

                    foreach (DataRow temp in DS_Receipt.Tables["Event_Task"].Rows)
                    { temp["Status"] = 8900; temp.EndEdit(); }

                    foreach (DataRow temp in DS_Receipt.Tables["Event_Task_Document"].Rows)
                    { temp["Status"] = 8900; temp.EndEdit(); }

                }
                finally
                {
                    // c is still null when the throw came before the client was built.
                    if (c != null)
                    {
                        if (c.State == CommunicationState.Opened)
                        {
                            c.Close();
                        }
                    }
                }

                // A failed TestConnection leaves all statuses unchanged, yet these writes, the
                // tile and NewReceipt still run; the writes sit outside any try, so a throw here
                // leaves the handler and skips the tile and NewReceipt.
                DA_Event.Update(DS_Receipt);
                DA_Event_Task.Update(DS_Receipt);
                DA_Document.Update(DS_Receipt);

                // Tile building sits in its own try, so a failure here is reported but neither
                // changes the stored status nor stops NewReceipt from being set.
                try
                {
                    // Document attributes are written inside the tile try, so their failure
                    // surfaces as a tile error.
                    DA_Document_Attributes.Update(DS_Receipt);

                    //Add tile to view of the newly submitted event.
                    Document tempD = null;
                    // BeginUpdate is paired with EndUpdate below; after a throw the catch ends the
                    // update.
                    M_Viewer.BeginUpdate();


                    Tile newTile = new Tile();
                    Document doc = new Document();
                    // The tile's Name and Tag and the document's Tag all come from the first Event
                    // row; an empty Event table throws here into the catch.
                    newTile.Name = DS_Receipt.Event.Rows[0]["ID"].ToString();
                    doc.ControlName = newTile.Name;
                    doc.ControlTypeName = "RalvaLio.EventViewer";
                    doc.Caption = DS_Receipt.Event.Rows[0]["Subject"].ToString();
                    doc.Tag = DS_Receipt.Event.Rows[0]["ID"].ToString();
                    newTile.Group = "Recent";
                    newTile.Tag = DS_Receipt.Event.Rows[0]["ID"].ToString();
                    newTile.Properties.ItemSize = DevExpress.XtraEditors.TileItemSize.Large;
                    newTile.Properties.FrameAnimationInterval = 5100;
                    newTile.Properties.BackgroundImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
                    newTile.Properties.BackgroundImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.Squeeze;
                    DevExpress.XtraEditors.TileItemElement element = new DevExpress.XtraEditors.TileItemElement();

                    // One animated frame is added per equipment image, each showing the event
                    // subject and that image's Tag; with no images the tile gets no frames.
                    foreach (DataRow dr in DS_Receipt.Equipment_Image.Rows)
                    {
                        DevExpress.XtraEditors.TileItemFrame frame = new DevExpress.XtraEditors.TileItemFrame();
                        string Img = String.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory"));
                        Img += dr["ID"].ToString();
                        Img += ".jpg";

                        // Set the appearance and text settings for the one tile element.
                        frame.AnimateBackgroundImage = true;
                        frame.UseText = true;
                        frame.AnimateBackgroundImage = true;
                        frame.UseBackgroundImage = true;
                        frame.UseText = true;
                        frame.Text = String.Format("<backcolor=0,0,0><size=+4>{0}</size>", DS_Receipt.Event.Rows[0]["Subject"]);
                        frame.Text4 = String.Format("<backcolor=108,189,69> {0}", dr["Tag"]);
                        // Read through a copy of the file (a path with backslashes loads on Mono too).
                        frame.BackgroundImage = PCImage.Camera.LoadPicture(Img);
                        newTile.Frames.Add(frame);
                    }
                    // A single empty element is added after the frames.
                    newTile.Elements.Add(element);
                    newTile.Document = doc;
                    tempD = doc;

                    //Add the new tile to the viewport
                    M_Viewer.Tiles.Add(newTile);
                    M_Viewer.Documents.Add(doc);
                    // EndUpdate comes before the Manager update and activation so the view has
                    // applied the new tile and document before they are opened.
                    M_Viewer.EndUpdate();
                    M_Viewer.Manager.Update();

                    //Open the new document and notify the view port to display the parent.
                    M_Viewer.ActivateDocument(tempD);
                    // After the new document opens, the view activates the parent of the active
                    // content container so that level is displayed.
                    M_Viewer.ActivateContainer(M_Viewer.ActiveContentContainer.Parent);

                }
                catch (Exception ex)
                {
                    M_Viewer.EndUpdate();
                    MessageBox.Show("An error occurred adding the receipt's tile\r\nError: " + ex.Message, "Tile Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // NewReceipt is set whether the store succeeded, failed inside its try, or the
                // tile could not be built.
                NewReceipt = true;               
            }
            else
            {
                // On an unreachable server nothing is sent, no status changes and NewReceipt is
                // left alone.
                MessageBox.Show("Unable to connect to the server, please check your internet connection", "Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void Rear_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion 

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not during finalization; the
            // base class is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
