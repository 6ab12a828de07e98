using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;
using DevExpress.XtraWaitForm;
using RalvaLio.DataServices;
using System.Drawing;
using System.ServiceModel;

namespace RalvaLio
{
    public partial class FRM_EJob_DocView : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Handles the ButtonClick event of the Camera control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void Camera_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // A failure outside the inner picture handler, such as a bad DataType or a signature
            // image that will not load, is reported with a message.
            try
            {
                String FName = String.Empty;
                String comments = string.Empty;
                PCImage.Camera cam = new PCImage.Camera();
                DataRow dr = gridView3.GetFocusedDataRow();
                if (dr != null)
                {
                    // DataType values below 999 are photo attributes handled through the camera.
                    // Any other value is treated as a signature capture.
                    if (int.Parse(dr["DataType"].ToString()) < (int)DataType.Signature)
                    {
                        // Clears the image table before refilling it, so it holds only the images
                        // for this document and attribute. The row count tested below depends on
                        // this.
                        this.DS_Job.Document_Attribute_Image.Clear();
                        DA_Document_Attribute_Image.SelectCommand.Parameters["Document_ID"].Value = dr["Document_ID"];
                        DA_Document_Attribute_Image.SelectCommand.Parameters["Attribute_ID"].Value = dr["ID"];
                        DA_Document_Attribute_Image.Fill(DS_Job);
                        try
                        {
                            // No stored image yet, so take a new picture and tag it with the
                            // attribute's public description.
                            if (DS_Job.Document_Attribute_Image.Rows.Count == 0)
                            {
                                if (cam.OneStepPicture(ref FName, dr["Public_Description"].ToString(), ref comments))
                                {
                                    // Stores only the file name without extension. Readers rebuild
                                    // the path as ImageDirectory\Image_ID.jpg, so the file must be
                                    // saved there as .jpg.
                                    DS_Job.Document_Attribute_Image.AddDocument_Attribute_ImageRow(dr["Document_ID"].ToString(),
                                        int.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FName), comments);
                                    DA_Document_Attribute_Image.Update(DS_Job);
                                }
                            }
                            else if (DS_Job.Document_Attribute_Image.Rows.Count == 1)
                            {
                                // With exactly one image, the existing photo is reopened for
                                // tagging instead of opening the gallery.
                                comments = DS_Job.Document_Attribute_Image.Rows[0]["Comments"].ToString();
                                FName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), DS_Job.Document_Attribute_Image.Rows[0]["Image_ID"]);
                                if (cam.TagPicture(ref FName, dr["Public_Description"].ToString(), ref comments))
                                {
                                    // Adds a new row keyed on the name TagPicture returns through
                                    // FName. If that name equals the existing Image_ID, the
                                    // existing row takes the new comments instead.
                                    if (DS_Job.Document_Attribute_Image.Rows[0]["Image_ID"].ToString() == Path.GetFileNameWithoutExtension(FName))
                                        DS_Job.Document_Attribute_Image.Rows[0]["Comments"] = comments;
                                    else
                                        DS_Job.Document_Attribute_Image.AddDocument_Attribute_ImageRow(dr["Document_ID"].ToString(),
                                            int.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FName), comments);
                                    DA_Document_Attribute_Image.Update(DS_Job);
                                }
                            }
                            else
                            {
                                // Two or more images: each one is copied into a gallery dataset
                                // whose Deleted and Edit flags start false. The loop below reads
                                // those flags after the gallery closes.
                                DS_ImageGallery Images = new DS_ImageGallery();
                                foreach (DataRow drImage in DS_Job.Document_Attribute_Image.Rows)
                                {
                                    FName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), drImage["Image_ID"]);
                                    Images.Images.AddImagesRow(drImage["Image_ID"].ToString(), FName, drImage["Tag"].ToString(), drImage["Comments"].ToString(), false, false);
                                }
                                // Images is passed by ref, so the gallery can replace the dataset
                                // that the flag loop below reads.
                                // Yes from the gallery means the user asked for another picture.
                                // That picture has no preset tag, unlike the single-image paths.
                                if (cam.ShowGallery(ref Images) == DialogResult.Yes)
                                {
                                    FName = string.Empty;
                                    comments = string.Empty;
                                    if (cam.OneStepPicture(ref FName, string.Empty, ref comments))
                                    {
                                        DS_Job.Document_Attribute_Image.AddDocument_Attribute_ImageRow(dr["Document_ID"].ToString(),
                                            int.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(FName), comments);
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                }
                                // The flags are applied after any new picture is saved; each
                                // delete is saved at once.
                                foreach (DataRow drImage in Images.Images.Rows)
                                {
                                    if (bool.Parse(drImage["Deleted"].ToString()))
                                    {
                                        // Looks the row up by document, attribute and image id. If
                                        // the gallery returns an id not in the table, Find gives
                                        // null and Delete throws into the picture error handler.
                                        DS_Job.Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), drImage["ID"].ToString()).Delete();
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                    else if (bool.Parse(drImage["Edit"].ToString()))
                                    {
                                        FName = String.Empty;
                                        comments = String.Empty;
                                        DataRow dRow = DS_Job.Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), drImage["ID"].ToString());
                                        // Builds the path from the found row's Image_ID, as the other
                                        // branches do.
                                        FName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), dRow["Image_ID"]);
                                        comments = dRow["Comments"].ToString();
                                        if (cam.TagPicture(ref FName, string.Empty, ref comments))
                                        {
                                            dRow["Comments"] = comments;
                                        }
                                        // Runs even when tagging was cancelled, so any earlier
                                        // deletions in this loop are sent to the database here as
                                        // well.
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                }
                            }
                            // Commits the focused grid row and saves the attributes, so attribute
                            // edits made before opening the camera are not lost.
                            gridView3.UpdateCurrentRow();
                            DA_Document_Attributes.Update(DS_Job);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An error occurred taking picture \r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // A signature is saved as an image file, and its file name without
                        // extension becomes the attribute value.
                        FRM_Signature Signature = new FRM_Signature();
                        if (Signature.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Uses the focused row handle again instead of dr. This is the same
                            // row unless focus changed while the dialog was open.
                            DataRow drAttribute = gridView3.GetDataRow(gridView3.FocusedRowHandle);
                            drAttribute["Value"] = System.IO.Path.GetFileNameWithoutExtension(Signature.FileName);
                            drAttribute.EndEdit();
                            // The image list key is the signature name, and the combo item points
                            // at the last list index. The Add must come before the index is read.
                            imageList1.Images.Add(drAttribute["Value"].ToString(), new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), drAttribute["Value"] + ".jpg")));
                            GSig.Items.Add(new ImageComboBoxItem(drAttribute["Value"], imageList1.Images.Count - 1));
                            DA_Document_Attributes.Update(this.DS_Job);
                            // Refreshes the grid so the GSig editor shows the new item without
                            // reopening the form.
                            this.gridControl4.RefreshDataSource();
                        }
                        Signature.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving signature or picture\r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the QueryPopUp event of the GLookUpEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void GLookUpEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = false;
                // Filters the shared lookup table to the focused row's set before the popup shows.
                // Every lookup attribute uses one table, and CloseUp clears the filter. A quote in
                // the set name would break the filter expression, and the catch then swallows the
                // error.
                DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", gridView3.GetFocusedRowCellValue("LookUpSet"));
            }
            catch { }
        }


        /// <summary>
        /// Handles the CloseUp event of the GLookUpEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.CloseUpEventArgs"/> instance containing the event data.</param>
        private void GLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            try
            {
                DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Empty;
            }
            catch { }
        }



        /// <summary>
        /// Handles the EditValueChanged event of the repositoryItemToggleSwitch1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void repositoryItemToggleSwitch1_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // BeginDataUpdate/EndDataUpdate wraps the post, so the toggle value reaches the
                // row without redrawing on each step. The finally always ends the update, even
                // after an exception.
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
        /// Handles the ButtonClick event of the GTimeEdit_ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void GTimeEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.TimeEdit).ShowPopup();
            }
            catch { }
        }

        /// <summary>
        /// Handles the EditValueChanging event of the GTimeEdit_ control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ChangingEventArgs"/> instance containing the event data.</param>
        private void GTimeEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                DateTime t;
                // Keeps only the time-of-day part as a string, so a full date-time typed or picked
                // is stored as a time such as "14:30:00". Values that do not parse pass through
                // unchanged.
                if (DateTime.TryParse(e.NewValue.ToString(), out t))
                {
                    e.NewValue = t.TimeOfDay.ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles the ButtonClick event of the GMultiChoice1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void GMultiChoice1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // The caption of the pressed button becomes the cell value. The buttons are then
                // recoloured so only the chosen one shows blue.
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();
                foreach (EditorButton b in GMultiChoice1.Buttons)
                {
                    b.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Handles the ButtonClick event of the GPDIMultiChoice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void GPDIMultiChoice_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();
                foreach (EditorButton b in this.GPDIMultiChoice.Buttons)
                {
                    b.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Handles the FocusedRowChanged event of the gridView3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs"/> instance containing the event data.</param>
        private void gridView3_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow dr = gridView3.GetDataRow(e.FocusedRowHandle);
            if (dr != null)
            {
                // The side panel changes only when the row has SOP text or a knowledge-base link.
                // Otherwise the previous content stays.
                if (dr["KB_LINK"] != DBNull.Value || dr["SOP_Text"] != DBNull.Value)
                {
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");
                    // Inline SOP text takes priority over a knowledge-base link when both are set.
                    if (dr["SOP_Text"] != DBNull.Value)
                    {
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        LoadSOP(dr["SOP_Text"].ToString(), true, false);
                        SOP_Text.Refresh();
                    }
                    else
                    {
                        this.xtraTabControl3.SelectedTabPageIndex = 0;
                        SOP_Text.HtmlText = string.Empty;
                        progressPanel2.Visible = true;
                        this.xtraTabControl3.SelectedTabPage.Refresh();
                        DataServicesClient KB_Client = null;
                        try
                        {
                            Settings appSettings = new Settings(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"service.config");
                            // Checks that the report server is reachable within the 1000 timeout
                            // before opening the WCF client, so an unreachable server does not
                            // leave the form waiting on a service call.
                            if (Utils.CheckServer(appSettings.GetString("Report Server"), 1000))
                            {
                                KB_Client = new DataServicesClient();
                                KB_Client.Open();
                                if (KB_Client.TestConnection())
                                {
                                    DataSet DS = KB_Client.RequestData(Guid.Parse((String)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", System.Environment.UserDomainName, System.Environment.UserName), "KNOWLEDGEBASE_Article",
                                         string.Format("KNOWLEDGE_BASE_Article.ID={0}", dr["KB_Link"]));
                                    // Assumes the article exists. An empty result throws here and
                                    // is reported as a broken link.
                                    DataRow arti = DS.Tables["KNOWLEDGEBASE_Article"].Rows[0];
                                    int content_type = int.Parse(arti["Content_Type"].ToString());
                                    // Content type 1 shows the article body in the rich editor on
                                    // tab 1. Types 10 and 20 load the first attachment and pick
                                    // the viewer by file extension. Type 100 plays the first
                                    // attachment as video. Other types leave the blank text tab.
                                    switch (content_type)
                                    {
                                        case 1:
                                            this.Lab_Category.Text = arti["Cat_Description"].ToString();
                                            this.lab_Type.Text = arti["Type_Description"].ToString();
                                            this.lab_Subject.Text = arti["Subject"].ToString();
                                            this.lab_Ref.Text = arti["Reference"].ToString();
                                            this.lab_Published.Text = DateTime.Parse(arti["Published"].ToString()).Date.ToShortDateString();
                                            this.richEditControl1.HtmlText = arti["Notes"].ToString();
                                            this.xtraTabControl3.SelectedTabPageIndex = 1;
                                            break;
                                        case 10:
                                            DataRow atta = DS.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(atta["FileName"].ToString());
                                            break;
                                        case 20:
                                            DataRow atta2 = DS.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(atta2["FileName"].ToString());
                                            break;
                                        case 100:     //Video
                                            DataRow atta1 = DS.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0];
                                            LoadSOP(atta1["FileName"].ToString(), false, true);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                this.xtraTabControl3.SelectedTabPageIndex = 0;
                                SOP_Text.HtmlText = "<b>Unable to reach the Knowledge Base Server</b>";
                                SOP_Text.Refresh();
                            }
                            this.xtraTabControl3.SelectedTabPage.Refresh();
                            this.xtraTabControl3.Refresh();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            if (KB_Client != null)
                            {
                                // Close is called only in the Opened state; calling Close on a
                                // faulted WCF channel throws.
                                if (KB_Client.State == CommunicationState.Opened)
                                {
                                    KB_Client.Close();
                                }
                            }
                            progressPanel2.Visible = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Handles the ButtonClick event of the SOPLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void SOPLink_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            splitContainerControl1.Collapsed = false;
            splitContainerControl1.Refresh();
        }

        /// <summary>
        /// Handles the OpenLink event of the GHyperLinkEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs"/> instance containing the event data.</param>
        private void GHyperLinkEdit_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                e.Handled = true;
                String Dest;
                // Handled stays false when the download fails, so the control opens the link
                // itself.
                e.Handled = DownloadFile(e.EditValue.ToString(), out Dest);
                if ((e.Handled) && File.Exists(Dest))
                {
                    LoadSOP(Dest);
                }

            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressPanel2.Visible = false;
            }
        }


        /// <summary>
        /// Handles the RowUpdated event of the gridView3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Base.RowObjectEventArgs"/> instance containing the event data.</param>
        private void gridView3_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            try
            {
                // Saves the attributes after every row update, so each edited row is written as
                // soon as it is committed.
                DA_Document_Attributes.Update(DS_Job);
            }
            catch { }
        }

        /// <summary>
        /// Loads the SOP.
        /// </summary>
        /// <param name="Dest">The dest.</param>
        /// <param name="istext">if set to <c>true</c> [istext].</param>
        /// <param name="isvideo">if set to <c>true</c> [isvideo].</param>
        private void LoadSOP(String Dest, Boolean istext = false, Boolean isvideo = false)
        {
            try
            {
                // Resets every viewer first: clears the text, stops the media player and blanks
                // the browser, so content from the previous row does not stay visible or playing.
                xtraTabControl3.SelectedTabPageIndex = 0;
                xtraTabControl3.Refresh();
                SOP_Text.HtmlText = string.Empty;
                progressPanel2.Visible = true;
                progressPanel2.Refresh();
                axWindowsMediaPlayer1.close();
                webBrowser1.Url = new Uri("about:blank");
                if (istext) //Text based SOP
                {
                    xtraTabControl3.SelectedTabPageIndex = 0;
                    SOP_Text.HtmlText = Dest;
                    SOP_Text.Refresh();
                }
                else if (isvideo)
                {
                    axWindowsMediaPlayer1.URL = Dest;
                    // Each tab index is fixed to one viewer: 0 text, 1 article, 2 PDF, 3
                    // spreadsheet, 4 Word, 5 web, 6 video. Reordering the tab pages breaks this
                    // mapping.
                    xtraTabControl3.SelectedTabPageIndex = 6;
                    axWindowsMediaPlayer1.BringToFront();
                    axWindowsMediaPlayer1.Visible = true;
                    axWindowsMediaPlayer1.Refresh();
                }
                else if (Pdf.Contains(Path.GetExtension(Dest).ToUpper())) //PDF 
                {
                    pdfViewer1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 2;
                }
                else if (Excel.Contains(Path.GetExtension(Dest).ToUpper())) //Excel
                {
                    spreadsheetControl1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 3;
                }
                else if (Word.Contains(Path.GetExtension(Dest).ToUpper())) //Word
                {
                    richEditControl1.LoadDocument(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 4;
                }
                else
                {
                    webBrowser1.Navigate(Dest);
                    xtraTabControl3.SelectedTabPageIndex = 5;
                }
                // Expands the side panel so the loaded content is visible even if the user had
                // collapsed it.
                splitContainerControl1.Collapsed = false;
                splitContainerControl1.Refresh();
                progressPanel2.Visible = false;
                progressPanel2.Refresh();
                xtraTabControl3.Refresh();
                xtraTabControl3.SelectedTabPage.Refresh();
            }

            catch (Exception)
            {
                MessageBox.Show("An error occurred displaying document or link\r\nPlease report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the ZoomChanged event of the pdfViewer1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraPdfViewer.PdfZoomChangedEventArgs"/> instance containing the event data.</param>
        private void pdfViewer1_ZoomChanged(object sender, DevExpress.XtraPdfViewer.PdfZoomChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        /// <summary>
        /// Handles the ScrollPositionChanged event of the pdfViewer1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraPdfViewer.PdfScrollPositionChangedEventArgs"/> instance containing the event data.</param>
        private void pdfViewer1_ScrollPositionChanged(object sender, DevExpress.XtraPdfViewer.PdfScrollPositionChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        /// <summary>
        /// Handles the CurrentPageChanged event of the pdfViewer1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraPdfViewer.PdfCurrentPageChangedEventArgs"/> instance containing the event data.</param>
        private void pdfViewer1_CurrentPageChanged(object sender, DevExpress.XtraPdfViewer.PdfCurrentPageChangedEventArgs e)
        {
            pdfViewer1.Refresh();
        }

        /// <summary>
        /// Handles the Resize event of the xtraTabControl1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void xtraTabControl1_Resize(object sender, EventArgs e)
        {
            // Lays the split out side by side in landscape and stacked in portrait. The test uses
            // the form's size, not the tab control's.
            splitContainerControl1.Horizontal = this.Width > this.Height; 
        }

        /// <summary>
        /// Handles the Click event of the simpleButton1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                bool goodToGo = true;


                for (int i = 0; i < gridView3.RowCount; i++)
                {
                    // Every data row is checked, also one scrolled out of view; group rows have
                    // no DataRow and are skipped.
                    if (this.gridView3.GetDataRow(i) != null)
                    {
                        // A required row counts as empty only when its Value is DBNull. An empty
                        // string passes.
                        if (bool.Parse(gridView3.GetRowCellValue(i, "Required").ToString()) && gridView3.GetRowCellValue(i, "Value") == DBNull.Value)
                        {
                            goodToGo = false;
                            // When several rows fail, focus ends on the last failing row, and the
                            // column error is shown for the focused row.
                            gridView3.FocusedRowHandle = i;
                            gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
                            gridView3.InvalidateRowCell(i, gridView3.Columns["Value"]);
                        }
                    }
                }
                if (goodToGo)
                {
                    this.DA_Document_Attributes.Update(this.DS_Job);
                    // Attributes are saved before the document is marked booked with status 8900.
                    // If the attribute save throws, the status is never changed.
                    this.DS_Job.Document.Rows[0]["Status"] = 8900;
                    this.DS_Job.Document.Rows[0].EndEdit();
                    this.DA_Document.Update(this.DS_Job);
                    // Setting DialogResult to OK tells the caller the document was booked. Closing
                    // with simpleButton3 leaves the dialog result unset.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving the document\r\nError: " + ex.Message,
                        "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the simpleButton3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
