/*
 * Event handlers for a document checklist form whose grid, gridView3, lists one attribute per row,
 * with its value, a Required flag and optional instructions. The handlers capture pictures or a
 * signature for an attribute, edit values through lookup, time and button editors, show
 * instructions or knowledge base content in a tabbed viewer, and save the document. All of them
 * share the DS_Event dataset, which the DA_Document_Attributes, DA_Document_Attributes_Images and
 * DA_Document adapters read from and write back to. Focusing a row or opening a link both end in
 * LoadSOP, which chooses the viewer tab. Saving only goes ahead when every required row has a
 * value, and the attribute rows are written before the document status changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace RalvaLio
{
    public partial class FRM_DocView : DevExpress.XtraEditors.XtraForm
    {
        #region General
        /// <summary>
        /// Handles the camera button of the focused attribute row. Rows whose DataType is below
        /// Signature get the picture workflow, and any other row gets the signature dialog. The
        /// picture workflow depends on how many images are already stored for the attribute: with
        /// none it takes one picture, with one it re-tags that picture, and with more it opens a
        /// gallery. Any exception from the signature path, or from the image query, ends in the
        /// outer message box.
        /// </summary>
        private void Camera_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                string FileName = string.Empty;
                string Comment = string.Empty;
                RalvaLio.PCImage.Camera cam = new PCImage.Camera();               
                // A null row means no data row has focus, and the click then does nothing.
                DataRow dr = gridView3.GetFocusedDataRow();
                if (dr != null)
                {
                    // DataType is parsed from the cell text, so a null or non-numeric cell throws
                    // and ends in the outer catch.
                    if (Int32.Parse(dr["DataType"].ToString()) < (int)DataType.Signature)
                    {
                        // The image table is cleared before Fill, so that it holds only the images
                        // of this document and attribute. The row count checks below rely on that.
                        this.DS_Event.Event_Task_Document_Attribute_Image.Clear();                       
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Document_ID"].Value = dr["Document_ID"];
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Attribute_ID"].Value = dr["ID"];
                        DA_Document_Attributes_Images.Fill(this.DS_Event);
                        try
                        {
                            if (this.DS_Event.Event_Task_Document_Attribute_Image.Rows.Count == 0)
                            {
                                 // The attribute's Public_Description is passed as the tag of the
                                 // new picture. Nothing is stored unless OneStepPicture returns
                                 // true.
                                 if (cam.OneStepPicture(ref FileName, dr["Public_Description"].ToString(), ref Comment))
                                 {
                                     // Image_ID is the picture file name without folder or
                                     // extension. For example, a returned FileName of
                                     // D:\Pics\img42.jpg is stored as img42.
                                     DS_Event.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(dr["Document_ID"].ToString(), Int32.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FileName), Comment);
                                     DA_Document_Attributes_Images.Update(DS_Event);
                                 }
                            }
                            else if (this.DS_Event.Event_Task_Document_Attribute_Image.Rows.Count == 1)
                            {
                                // With exactly one stored image, its comment and file path are
                                // handed to TagPicture as the starting values.
                                Comment = this.DS_Event.Event_Task_Document_Attribute_Image.Rows[0]["Comments"].ToString();
                                // The file path is rebuilt from the ImageDirectory value in the
                                // app domain plus Image_ID and .jpg. For example, D:\Pics with
                                // img42 gives D:\Pics\img42.jpg.
                                FileName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), this.DS_Event.Event_Task_Document_Attribute_Image.Rows[0]["Image_ID"]);
                                if (cam.TagPicture(ref FileName, dr["Public_Description"].ToString(), ref Comment))
                                {
                                    // The tagged result is added as a new image row, named from
                                    // the file name that TagPicture hands back; the same name
                                    // updates the existing row's comment instead.
                                    if (this.DS_Event.Event_Task_Document_Attribute_Image.Rows[0]["Image_ID"].ToString() == Path.GetFileNameWithoutExtension(FileName))
                                        this.DS_Event.Event_Task_Document_Attribute_Image.Rows[0]["Comments"] = Comment;
                                    else
                                        DS_Event.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(dr["Document_ID"].ToString(), Int32.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FileName), Comment);
                                    // Writes the changed or added image row. This happens only
                                    // when TagPicture returned true.
                                    DA_Document_Attributes_Images.Update(DS_Event);
                                }
                            }
                            else
                            {
                                // With two or more images, each one is copied into a
                                // DS_ImageGallery buffer row. The buffer's ID is the Image_ID, and
                                // its last two flags start as false. The gallery sets those flags
                                // to mark rows as deleted or edited.
                                DS_ImageGallery buff = new DS_ImageGallery();
                                foreach (DataRow row in this.DS_Event.Event_Task_Document_Attribute_Image.Rows)
                                {
                                    FileName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), row["Image_ID"]);
                                    buff.Images.AddImagesRow(row["Image_ID"].ToString(), FileName, row["Tag"].ToString(), row["Comments"].ToString(), false, false);
                                }
                                // Yes from the gallery means the user asked for one more
                                // picture. It is taken without the attribute description as its
                                // tag.
                                if (cam.ShowGallery(ref buff) == DialogResult.Yes)
                                {
                                    FileName = string.Empty;
                                    Comment = string.Empty;
                                    // This extra picture is saved straight away. It is never added
                                    // to the gallery buffer, so the delete and edit pass below
                                    // does not touch it.
                                    if (cam.OneStepPicture(ref FileName, string.Empty, ref Comment))
                                    {
                                        DS_Event.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(dr["Document_ID"].ToString(), Int32.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FileName), Comment);
                                        DA_Document_Attributes_Images.Update(DS_Event);
                                    }
                                }
                                // Applies the gallery's flags to the stored rows, looked up by the
                                // key of document, attribute and image. Deleted is checked first,
                                // so a row flagged both ways is only deleted. If a key is not
                                // found, the lookup returns null and the call on it throws, which
                                // the inner catch reports.
                                foreach (DataRow row in buff.Images.Rows)
                                {
                                    if (bool.Parse(row["Deleted"].ToString()))
                                    {
                                        DS_Event.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), Int32.Parse(dr["ID"].ToString()), row["ID"].ToString()).Delete();
                                    }
                                    else if (bool.Parse(row["Edit"].ToString()))
                                    {
                                        FileName = string.Empty;
                                        Comment = string.Empty;
                                        DataRow updaterow = DS_Event.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), Int32.Parse(dr["ID"].ToString()), row["ID"].ToString());
                                        FileName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), updaterow["Image_ID"]);
                                        Comment = updaterow["Comments"].ToString();
                                        if (cam.TagPicture(ref FileName, string.Empty, ref Comment))
                                        {
                                            updaterow["Comments"] = Comment;
                                        }
                                        // Writes after each edited row. The final Update below
                                        // then writes the deletions.
                                        DA_Document_Attributes_Images.Update(DS_Event);
                                    }
                                }
                                DA_Document_Attributes_Images.Update(DS_Event);
                            }
                            // After any of the three branches, the grid row is committed and the
                            // attribute rows are saved. This also runs when the user cancelled the
                            // camera or the tagging.
                            gridView3.UpdateCurrentRow();
                            DA_Document_Attributes.Update(DS_Event);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An error occurred taking picture \r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Signature path. The dialog is expected to leave a JPEG named after
                        // Sig.FileName in ImageDirectory, because the bitmap is loaded from there
                        // by the stored name.
                        FRM_Signature Sig = new FRM_Signature();
                        if (Sig.ShowDialog() == DialogResult.OK)
                        {                            
                            DataRow Row = gridView3.GetDataRow(gridView3.FocusedRowHandle);
                            // The attribute's Value becomes the signature file name without
                            // extension, which is also the key of the image list entry.
                            Row["Value"] = Path.GetFileNameWithoutExtension(Sig.FileName);
                            Row.EndEdit();
                            // Add image to imagelist
                            imageList1.Images.Add(Row["Value"].ToString(), new Bitmap(Path.Combine((String)AppDomain.CurrentDomain.GetData("ImageDirectory"), Row["Value"] + ".jpg")));
                            // The new combo item points at the last image list index, which is the
                            // bitmap added just above. This lets the grid show the signature by
                            // its Value.
                            GSig.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = Row["Value"], ImageIndex = (imageList1.Images.Count - 1) });
                            DA_Document_Attributes.Update(DS_Event);
                            gridControl4.RefreshDataSource();
                        }
                        // The dialog is disposed whether the user confirmed or cancelled.
                        Sig.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving signature or picture\r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Document Attributes
        /// <summary>
        /// Before a lookup editor opens, the shared SYSTEM_LookupSet view is narrowed to the set
        /// named in the focused row's LookUpSet cell. The popup is never cancelled, and errors are
        /// ignored.
        /// </summary>
        private void GLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = false;
                DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", gridView3.GetFocusedRowCellValue("LookUpSet"));
            }
            catch { }
        }

        /// <summary>
        /// Clears the row filter when the popup closes, so the shared lookup view is unfiltered
        /// again for the next row.
        /// </summary>
        private void GLookUpEdit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            try
            {
                DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Posts the toggle's new value into the row and commits it at once. That commit raises
        /// RowUpdated, which saves the attributes. EndDataUpdate is in finally so that it pairs
        /// with BeginDataUpdate even when posting fails.
        /// </summary>
        private void repositoryItemToggleSwitch1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                gridView3.BeginDataUpdate();
                gridView3.PostEditor();
                gridView3.UpdateCurrentRow();
            }
            catch { }
            finally
            {
                gridView3.EndDataUpdate();
            }
        }

        /// <summary>
        /// Opens the time editor's popup from its button. If the sender is not a TimeEdit, the cast
        /// gives null, and the exception is swallowed.
        /// </summary>
        private void GTimeEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.TimeEdit).ShowPopup();
            }
            catch { }
        }

        /// <summary>
        /// Keeps only the time of day from any value that parses as a date or time. For example,
        /// 2:30 PM becomes 14:30:00. Values that do not parse pass through unchanged.
        /// </summary>
        private void GTimeEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime result;
                if (DateTime.TryParse(e.NewValue.ToString(), out result))
                {
                    e.NewValue = result.TimeOfDay.ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the pressed button's caption as the cell value and commits the row. The colours
        /// are then reset on every button of GMultiChoice1 and set to blue on the pressed one, to
        /// show the current choice.
        /// </summary>
        private void GMultiChoice1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();
                foreach (DevExpress.XtraEditors.Controls.EditorButton btn in GMultiChoice1.Buttons)
                {
                    btn.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;                
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Same caption-as-value handling as GMultiChoice1_ButtonClick, applied to the buttons of
        /// GPDIMultiChoice.
        /// </summary>
        private void GPDIMultiChoice_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();
                foreach (DevExpress.XtraEditors.Controls.EditorButton btn in GPDIMultiChoice.Buttons)
                {
                    btn.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Shows the focused row's instructions. Rows with neither KB_LINK nor SOP_Text leave the
        /// viewer unchanged. Inline SOP_Text takes precedence over the knowledge base link.
        /// </summary>
        private void gridView3_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow dr = gridView3.GetDataRow(e.FocusedRowHandle);
            if (dr != null)
            {
                if ((dr["KB_LINK"] != DBNull.Value)||(dr["SOP_Text"] != DBNull.Value))
                {
                    // Stops any playing video and blanks the browser before new content is loaded.
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");
                    
                    if (dr["SOP_Text"] != DBNull.Value)
                    {
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        LoadSOP(dr["SOP_Text"].ToString(), true);
                        SOP_Text.Refresh();
                    }
                    else
                    {
                        // No inline text, so the article is fetched from the data service. The
                        // progress panel stays visible until the finally block.
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        SOP_Text.HtmlText = string.Empty;
                        progressPanel2.Visible = true;
                        xtraTabControl3.SelectedTabPage.Refresh();

                        DataServices.DataServicesClient client = null;
                        try
                        {
                            Settings set = new Settings(string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));
                            // The service is contacted only if CheckServer accepts the Report
                            // Server address from service.config. Otherwise a notice is shown on
                            // the text tab.
                            if (Utils.CheckServer(set.GetString("Report Server"), 1000))
                            {
                                client = new DataServices.DataServicesClient();
                                client.Open();

                                if (client.TestConnection())
                                {
                                    // Requests the article by its ID. The request is tagged with
                                    // the AppID from the app domain and the user's domain and user
                                    // name.
                                    DataSet ds = client.RequestData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", System.Environment.UserDomainName, System.Environment.UserName), "KNOWLEDGEBASE_Article", string.Format("KNOWLEDGE_BASE_Article.ID={0}", dr["KB_Link"]));
                                    // Only the first returned row is used. An empty result throws
                                    // here and ends in the link error message.
                                    DataRow Article = ds.Tables["KNOWLEDGEBASE_Article"].Rows[0];

                                    // Content type 1 fills the article labels and notes and
                                    // switches to tab 1. Types 10 and 20 load the first
                                    // attachment's FileName through LoadSOP, and type 100 loads it
                                    // as video. Any other value changes nothing more.
                                    int content_type = int.Parse(Article["Content_Type"].ToString());
                                    switch (content_type)
                                    {
                                        case 1:
                                            Lab_Category.Text = Article["Cat_Description"].ToString();
                                            lab_Type.Text = Article["Type_Description"].ToString();
                                            lab_Subject.Text = Article["Subject"].ToString();
                                            lab_Ref.Text = Article["Reference"].ToString();
                                            lab_Published.Text = DateTime.Parse(Article["Published"].ToString()).Date.ToShortDateString();
                                            richEditControl1.HtmlText = Article["Notes"].ToString();
                                            xtraTabControl3.SelectedTabPageIndex = 1;
                                            break;
                                        case 10:
                                            DataRow dr_files = ds.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(dr_files["FileName"].ToString());
                                            break;
                                        case 20:
                                            DataRow dr_link = ds.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(dr_link["FileName"].ToString());
                                            break;
                                        case 100:
                                            DataRow dr_video = ds.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(dr_video["FileName"].ToString(), false, true);
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                xtraTabControl3.SelectedTabPageIndex = 0;
                                SOP_Text.HtmlText = "<b>Unable to reach the Knowledge Base Server</b>";
                                SOP_Text.Refresh();
                            }
                            xtraTabControl3.SelectedTabPage.Refresh();
                            xtraTabControl3.Refresh();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // The client is closed only if it reached the Opened state, so a
                            // failed Open or a skipped server is not closed again.
                            if (client != null)
                            {
                                if (client.State == System.ServiceModel.CommunicationState.Opened)
                                {
                                    client.Close();
                                }
                            }
                            progressPanel2.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-expands the split panel that holds the instruction viewer.
        /// </summary>
        private void SOPLink_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            splitContainerControl1.Collapsed = false;
            splitContainerControl1.Refresh();
        }

        private void GHyperLinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                e.Handled = true;
                // DestDir is only set by the DownloadFile call below. The Handled assignment above
                // is overwritten by that call's result.
                string DestDir;
                // DownloadFile sets DestDir to a local path. The file is shown only when the
                // download reports success and the file exists; otherwise Handled stays false and
                // the editor opens the link itself.
                e.Handled = DownloadFile(e.EditValue.ToString(), out DestDir);
                if (e.Handled && File.Exists(DestDir))
                {
                    LoadSOP(DestDir);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressPanel2.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// Every committed grid row writes all attribute changes in DS_Event. Failures are ignored,
        /// so edits that fail to save stay pending in the dataset.
        /// </summary>
        private void gridView3_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            try
            {
                DA_Document_Attributes.Update(DS_Event);
            }
            catch { }
        }

        /// <summary>
        /// Loads the content into one viewer tab and shows it. istext puts Dest itself in as HTML,
        /// and isvideo plays it in the media player on tab 6; istext is checked first. Otherwise
        /// the upper-cased extension with its dot (report.pdf gives .PDF) is matched against Pdf
        /// for tab 2, Excel for tab 3 and Word for tab 4. Anything else goes to the browser on tab
        /// 5.
        /// </summary>
        private void LoadSOP(string Dest, bool istext = false, bool isvideo = false)
        {
            try
            {
                xtraTabControl3.SelectedTabPageIndex = 0;
                xtraTabControl3.Refresh();
                SOP_Text.HtmlText = string.Empty;
                progressPanel2.Visible = true;
                progressPanel2.Refresh();
                // Closing the player and blanking the browser first ensures that no previous video
                // or page keeps running behind the new content.
                axWindowsMediaPlayer1.close();
                webBrowser1.Url = new Uri("about:blank");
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
                    richEditControl1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 4;
                }
                else
                {
                    webBrowser1.Navigate(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 5;
                }
                // The split panel is expanded, so the content is visible even if the panel was
                // collapsed.
                splitContainerControl1.Collapsed = false;
                splitContainerControl1.Refresh();
                progressPanel2.Visible = false;
                progressPanel2.Refresh();
                xtraTabControl3.Refresh();
                xtraTabControl3.SelectedTabPage.Refresh();
            }
            catch (Exception ex) 
            {
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The PDF viewer is repainted after each zoom, scroll or page change, and the same applies
        /// to the two handlers below.
        /// </summary>
        private void pdfViewer1_ZoomChanged(object sender, DevExpress.XtraPdfViewer.PdfZoomChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        private void pdfViewer1_ScrollPositionChanged(object sender, DevExpress.XtraPdfViewer.PdfScrollPositionChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        private void pdfViewer1_CurrentPageChanged(object sender, DevExpress.XtraPdfViewer.PdfCurrentPageChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        /// <summary>
        /// The orientation follows the form's own size, not the tab control's. The split is
        /// horizontal when the form is wider than it is tall.
        /// </summary>
        private void xtraTabControl1_Resize(object sender, EventArgs e)
        {
            splitContainerControl1.Horizontal = (this.Width > this.Height);
        }        

        /// <summary>
        /// Saves the checklist. Required is parsed with bool.Parse, so an empty Required cell
        /// throws and ends in the save error message. A row counts as missing only when its Value
        /// is DBNull.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                bool saved = true;
                // Every data row is checked, also one scrolled out of view. Every failing row is
                // focused in turn, so the last failing row ends up focused with the column error on
                // it.
                for (int x = 0; x < gridView3.RowCount; x++)
                {
                    // Row handles from 0 to RowCount - 1 are used. Handles with no data row behind
                    // them are skipped by the null check.
                    if ((gridView3.GetDataRow(x) != null) && (bool.Parse(gridView3.GetRowCellValue(x, "Required").ToString())) && (gridView3.GetRowCellValue(x,"Value")==DBNull.Value))
                    {
                        saved = false;
                        gridView3.FocusedRowHandle = x;
                        gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
                        gridView3.InvalidateRowCell(x, gridView3.Columns["Value"]);
                    }
                }
                if (saved)
                {
                    // Attribute values are written before the document status changes. The status
                    // is set only once every required value is present.
                    DA_Document_Attributes.Update(DS_Event);
                    // The status is written to the first document row only, and then DA_Document
                    // saves it.
                    DS_Event.Event_Task_Document.Rows[0]["Status"] = 8900;
                    DS_Event.Event_Task_Document.Rows[0].EndEdit();
                    DA_Document.Update(DS_Event);
                    // Setting DialogResult to OK before Close tells the caller that the document
                    // was saved.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving the document\r\nError: "+ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the form without saving. Attribute changes already written by RowUpdated or by
        /// the picture handlers stay saved.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            this.Close();
        }
      
        /// <summary>
        /// Releases the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
