/*
 * Drives the checklist grid (gridView3) that lists an event's document attributes. Each row picks
 * its value editor from its DataType, rows marked read-only block editing, and the camera,
 * signature, SOP and lookup buttons act on the focused row. Row changes and images are written
 * back through DA_Document_Attributes and DA_Document_Attributes_Images on the shared DS_Event
 * dataset. A side panel (splitContainerControl1) shows the focused row's SOP text or a knowledge
 * base article fetched from a data service, and it loads content only while expanded. Several
 * handlers swallow exceptions, so a value that fails to parse ends the handler quietly.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSpellChecker;

using RalvaLio.PCImage;
using RalvaLio.DataServices;


namespace RalvaLio
{
    public partial class EventViewer : BaseModule
    {

        /// <summary>
        /// The grid calls this for each cell and takes an editor per row rather than per column.
        /// For the VALUE column, the row's DataType picks one of the shared G* repository items.
        /// CAMCOL and SOPCOL cells get per-row clones of a button editor, with buttons shown or
        /// hidden. Any exception, such as a DataType that is not a number, is swallowed, and the
        /// cell keeps whatever editor was assigned up to that point.
        /// </summary>
        private void gridView3_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                // DataType, LookUpSet, KB_LINK and SOP_Text below are all read from this row of
                // the grid's data source.
                DataRow dataRow = gridView3.GetDataRow(e.RowHandle);

                if (e.Column.FieldName.ToUpper() == "VALUE")
                {
                    // DataType is read as text and parsed to int so it can be compared with the
                    // DataType enum. A value that matches no case leaves e.RepositoryItem as the
                    // grid passed it.
                    switch (int.Parse(dataRow["DataType"].ToString()))
                    {
                        case (int)DataType.Text:
                            {
                                // The plain text editor is the default for Text rows and is
                                // replaced below only when a matching lookup set row is found.
                                e.RepositoryItem = GTextEdit;

                                if (dataRow["LookUpSet"] != System.DBNull.Value ||
                                    dataRow["LookUpSet"].ToString() != string.Empty)
                                {
                                    // The mask comes from this row's LookUpSet, read through a
                                    // view of its own, so the shared SYSTEM_LookupSet default view
                                    // that the lookup popup reads is left as it is.
                                    DataView lv = new DataView(this.DS_Event.Tables["SYSTEM_LookupSet"]) { RowFilter = string.Format("LookupSet ='{0}'", dataRow["LookUpSet"]) };
                                    DataTable dt = lv.ToTable();

                                    // Only the first matching lookup row is used. When none
                                    // matches, the plain GTextEdit set above stays in place.
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr1 = dt.Rows[0];
                                        if (dr1 != null)
                                        {
                                            // The shared GTextEdit is cloned so the mask applies
                                            // to this row alone; setting it on GTextEdit itself
                                            // would change every text row. The lookup row's Value
                                            // serves as both the edit mask and the custom edit
                                            // format. Its Description column must hold "True" or
                                            // "False", which bool.Parse turns into SaveLiteral;
                                            // any other text throws and is swallowed by the outer
                                            // catch.
                                            RepositoryItemTextEdit repositoryItemTextEdit1 = (RepositoryItemTextEdit)this.GTextEdit.Clone();
                                            repositoryItemTextEdit1.Mask.EditMask = dr1["Value"].ToString();
                                            repositoryItemTextEdit1.Mask.SaveLiteral = bool.Parse(dr1["Description"].ToString());
                                            repositoryItemTextEdit1.EditFormat.FormatString = dr1["Value"].ToString();
                                            repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;

                                            e.RepositoryItem = repositoryItemTextEdit1;
                                        }
                                    }
                                }
                            }
                            break;

                        case (int)DataType.Hyperlink:
                            e.RepositoryItem = GHyperLinkEdit;
                            break;

                        case (int)DataType.Memo:
                            e.RepositoryItem = GMemoEdit;
                            break;

                        case (int)DataType.MemoEx:
                            e.RepositoryItem = GMemoExEdit;
                            break;

                        case (int)DataType.RTF:
                            e.RepositoryItem = GRichTextEdit;
                            break;

                        case (int)DataType.Date:
                            {
                                e.RepositoryItem = GDateEdit;

                                // If the cell holds a parsable date, the parsed DateTime is
                                // written back into the row's Value so the date editor gets a
                                // DateTime rather than text. An empty or unparsable value is left
                                // as it is. The write sits between BeginDataUpdate and
                                // EndDataUpdate so the view refreshes once, after it.
                                DateTime value;
                                if (e.CellValue.ToString() != string.Empty &&
                                    DateTime.TryParse(e.CellValue.ToString(), out value))
                                {
                                    gridView3.BeginDataUpdate();
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = value;
                                    gridView3.EndDataUpdate();
                                }
                            }
                            break;

                        case (int)DataType.Time:
                            e.RepositoryItem = GTimeEdit;
                            break;

                        case (int)DataType.Formula:
                            e.RepositoryItem = GCalcEdit;
                            break;

                        case (int)DataType.Number:
                            e.RepositoryItem = GSpinEdit;
                            break;

                        case (int)DataType.Track:
                            e.RepositoryItem = GTrackBar;
                            break;

                        case (int)DataType.Select:
                            e.RepositoryItem = GCheckEdit;

                            // Check editors need a real bool. An empty value becomes false. Text
                            // other than "True" or "False" throws and is swallowed, after the
                            // finally has ended the data update.
                            gridView3.BeginDataUpdate();
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                else
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;

                        // Slide and Switch both use GToggleSwitch and the same bool normalisation
                        // as Select, so an empty value is stored as false.
                        case (int)DataType.Slide:
                            e.RepositoryItem = GToggleSwitch;

                            gridView3.BeginDataUpdate();
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                else
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;

                        case (int)DataType.Switch:
                            e.RepositoryItem = GToggleSwitch;

                            gridView3.BeginDataUpdate();
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                else
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;

                        // Link rows use GLookUpEdit, whose popup list is narrowed to the row's
                        // lookup set in GLookUpEdit_QueryPopUp.
                        case (int)DataType.Link:
                            e.RepositoryItem = GLookUpEdit;
                            break;

                        // Each row gets its own clone of GMultiChoice1 so the highlighted choice
                        // can differ per row. Captions are compared case-insensitively with the
                        // row's Value. With Value "yes" and buttons "Yes" and "No", "Yes" is drawn
                        // blue and bold and "No" black and regular.
                        case (int)DataType.Radio:
                            {
                                RepositoryItemButtonEdit rib = (RepositoryItemButtonEdit)GMultiChoice1.Clone();
                                foreach (EditorButton eb in rib.Buttons)
                                {
                                    if (dataRow["Value"].ToString().ToUpper() == eb.Caption.ToUpper())
                                    {
                                        eb.Appearance.ForeColor = Color.Blue;
                                        eb.Appearance.FontStyleDelta = FontStyle.Bold;
                                    }
                                    else
                                    {
                                        eb.Appearance.ForeColor = Color.Black;
                                        eb.Appearance.FontStyleDelta = FontStyle.Regular;
                                    }
                                }

                                e.RepositoryItem = rib;
                                break;
                            }

                        // Works the same as the Radio case, using GPDIMultiChoice as the template.
                        case (int)DataType.PDIRadio:
                            {
                                RepositoryItemButtonEdit rib = (RepositoryItemButtonEdit)GPDIMultiChoice.Clone();
                                foreach (EditorButton eb in rib.Buttons)
                                {
                                    if (dataRow["Value"].ToString().ToUpper() == eb.Caption.ToUpper())
                                    {
                                        eb.Appearance.ForeColor = Color.Blue;
                                        eb.Appearance.FontStyleDelta = FontStyle.Bold;
                                    }
                                    else
                                    {
                                        eb.Appearance.ForeColor = Color.Black;
                                        eb.Appearance.FontStyleDelta = FontStyle.Regular;
                                    }
                                }

                                e.RepositoryItem = rib;
                                break;
                            }

                        // Signature rows use GSig, whose image items are added in
                        // Camera_ButtonClick each time a signature is captured.
                        case (int)DataType.Signature:
                            e.RepositoryItem = GSig;
                            break;
                    }

                    // Runs for every VALUE case and sizes the chosen editor's best fit to the
                    // column's current visible width.
                    e.RepositoryItem.BestFitWidth = e.Column.VisibleWidth;
                }
                else if (e.Column.Name.ToUpper() == "CAMCOL") //Camera buttons
                {
                    // The clone starts with both buttons hidden and disabled, then at most one is
                    // turned on. Button 1 is for Signature rows. Button 0 is for other rows whose
                    // ImageEnabled column reads "True". A row that is neither shows no button.
                    RepositoryItemButtonEdit rib = (RepositoryItemButtonEdit)CamBTN.Clone();

                    rib.Buttons[0].Visible = false;
                    rib.Buttons[0].Enabled = false;

                    rib.Buttons[1].Visible = false;
                    rib.Buttons[1].Enabled = false;

                    if (int.Parse(dataRow["DataType"].ToString()) == (int)DataType.Signature)
                    {
                        rib.Buttons[1].Visible = true;
                        rib.Buttons[1].Enabled = true;
                    }
                    else
                    {
                        if (bool.Parse(gridView3.GetRowCellValue(e.RowHandle, "ImageEnabled").ToString()))
                        {
                            rib.Buttons[0].Visible = true;
                            rib.Buttons[0].Enabled = true;
                        }
                    }

                    e.RepositoryItem = rib;
                }
                else if (e.Column.Name.ToUpper() == "SOPCOL") //SOP BUTTONS
                {
                    // The SOP button shows only when the row has KB_LINK or SOP_Text, the same
                    // test gridView3_FocusedRowChanged uses to decide whether there is anything to
                    // load.
                    RepositoryItemButtonEdit rib = (RepositoryItemButtonEdit)SOPLink.Clone();

                    if (dataRow["KB_LINK"] != System.DBNull.Value || dataRow["SOP_Text"] != System.DBNull.Value)
                    {
                        rib.Buttons[0].Visible = true;
                    }
                    else
                    {
                        rib.Buttons[0].Visible = false;
                    }

                    // Enabled is set in both cases, so visibility alone decides whether the button
                    // can be used.
                    rib.Buttons[0].Enabled = true;

                    e.RepositoryItem = rib;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Blocks the in-place editor for rows whose ReadOnly column reads "True". With no focused
        /// row, or a ReadOnly value that bool.Parse rejects, e.Cancel keeps the value it arrived
        /// with.
        /// </summary>
        private void gridView3_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                DataRow dataRow = gridView3.GetFocusedDataRow();
                if (dataRow != null)
                {
                    e.Cancel = bool.Parse(dataRow["ReadOnly"].ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the focused memo cell's text in FRM_TextEdit, and on OK the dialog's text replaces
        /// the editor value. Either way the editor is posted and the attribute table is saved, so
        /// any pending edit is written too. The finally disposes the dialog on both the normal and
        /// the error path.
        /// </summary>
        private void GMemoEdit_DoubleClick(object sender, EventArgs e)
        {
            FRM_TextEdit memoEdit = null;
            try
            {
                memoEdit = new FRM_TextEdit();

                // Text passes into and out of the dialog through richEditControl1.Text, which
                // carries plain text.
                memoEdit.richEditControl1.Text = (sender as DevExpress.XtraEditors.BaseEdit).EditValue.ToString();

                if (memoEdit.ShowDialog() == DialogResult.OK)
                {
                    (sender as DevExpress.XtraEditors.BaseEdit).EditValue = memoEdit.richEditControl1.Text;
                }

                gridView3.PostEditor();
                this.DA_Document_Attributes.Update(this.DS_Event);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving text\r\n" +
                    "Error: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (memoEdit != null)
                    memoEdit.Dispose();
            }
        }

        /// <summary>
        /// Handles the camera column button for the focused row. Rows whose DataType is below
        /// Signature get photos. With no stored image, one picture is taken at once; otherwise the
        /// stored images open in a gallery, where the user can add, delete or re-tag them. Other
        /// rows capture a signature image and store its name as the row's Value.
        /// </summary>
        private void Camera_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                string fileName = string.Empty;
                string comment = string.Empty;

                PCImage.Camera camera = new PCImage.Camera();

                DataRow dataRow = gridView3.GetFocusedDataRow();
                if (dataRow != null)
                {
                    // Relies on the numeric order of DataType: every type valued below Signature
                    // takes the photo path, and Signature or anything above it takes the signature
                    // path.
                    if (int.Parse(dataRow["DataType"].ToString()) < (int)DataType.Signature)
                    {
                        // The image table is cleared and refilled for just this document and
                        // attribute, so the count below covers this row's images only.
                        this.DS_Event.Event_Task_Document_Attribute_Image.Clear();
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Document_ID"].Value = dataRow["Document_ID"];
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Attribute_ID"].Value = dataRow["ID"];
                        this.DA_Document_Attributes_Images.Fill(this.DS_Event);

                        try
                        {
                            if (this.DS_Event.Event_Task_Document_Attribute_Image.Rows.Count == 0)
                            {
                                // OneStepPicture receives the row's Public_Description and fills
                                // fileName and comment by reference. Only the file name, without
                                // folder or extension, is stored as Image_ID, so "Pics\17.jpg" is
                                // kept as "17". The gallery rebuilds the full path from
                                // ImageDirectory later.
                                if (camera.OneStepPicture(ref fileName, dataRow["Public_Description"].ToString(), ref comment))
                                {
                                    this.DS_Event.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(
                                        dataRow["Document_ID"].ToString(),
                                        int.Parse(dataRow["ID"].ToString()),
                                        Path.GetFileNameWithoutExtension(fileName),
                                        comment);

                                    this.DA_Document_Attributes_Images.Update(this.DS_Event);
                                }
                            }
                            else
                            {
                                // Each stored image is added to a gallery dataset with its path
                                // rebuilt as ImageDirectory\Image_ID.jpg; with ImageDirectory
                                // "Pics" and Image_ID "17" that is "Pics\17.jpg". Its last two
                                // arguments start as false. The gallery changes this dataset in
                                // place, and its Deleted and Edit columns are read back after it
                                // closes.
                                DS_ImageGallery dS_ImageGallery1 = new DS_ImageGallery();
                                foreach (DataRow dr in this.DS_Event.Event_Task_Document_Attribute_Image.Rows)
                                {
                                    fileName = string.Format("{0}\\{1}.jpg",
                                                AppDomain.CurrentDomain.GetData("ImageDirectory"),
                                                dr["Image_ID"]);

                                    dS_ImageGallery1.Images.AddImagesRow(dr["Image_ID"].ToString(), fileName, dataRow["Public_Description"].ToString(), dr["Comments"].ToString(), false, false);
                                }

                                // Retry does nothing here. Yes takes one more picture, passing an
                                // empty description, and saves it at once. Any other result goes
                                // straight to the flag processing below.
                                switch (camera.ShowGallery(ref dS_ImageGallery1))
                                {
                                    case System.Windows.Forms.DialogResult.Retry:
                                        break;
                                    case System.Windows.Forms.DialogResult.Yes:
                                        {
                                            fileName = string.Empty;
                                            comment = string.Empty;
                                            if (camera.OneStepPicture(ref fileName, string.Empty, ref comment))
                                            {
                                                this.DS_Event.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(
                                                    dataRow["Document_ID"].ToString(),
                                                    int.Parse(dataRow["ID"].ToString()),
                                                    Path.GetFileNameWithoutExtension(fileName),
                                                    comment);

                                                this.DA_Document_Attributes_Images.Update(this.DS_Event);
                                            }
                                        }
                                        break;
                                }

                                // A gallery row flagged Deleted removes the matching image row,
                                // found by the key Document_ID, Attribute_ID and Image_ID. A row
                                // flagged Edit reopens the picture in TagPicture with its stored
                                // comment, and the new comment is kept only when TagPicture
                                // returns true. A row flagged Deleted is not also handled as
                                // edited.
                                foreach (DataRow row in dS_ImageGallery1.Images.Rows)
                                {
                                    //Remove images deleted
                                    if (bool.Parse(row["Deleted"].ToString()))
                                    {
                                        this.DS_Event.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(
                                            dataRow["Document_ID"].ToString(),
                                            int.Parse(dataRow["ID"].ToString()),
                                            row["ID"].ToString()).Delete();
                                    }
                                    else if (bool.Parse(row["Edit"].ToString())) //Check if tag changed
                                    {
                                        fileName = string.Empty;
                                        comment = string.Empty;

                                        DataRow dr1 = this.DS_Event.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(
                                            dataRow["Document_ID"].ToString(),
                                            int.Parse(dataRow["ID"].ToString()),
                                            row["ID"].ToString());

                                        fileName = string.Format("{0}\\{1}.jpg",
                                            AppDomain.CurrentDomain.GetData("ImageDirectory"),
                                            dr1["Image_ID"]);
                                        comment = dr1["Comments"].ToString();

                                        if (camera.TagPicture(ref fileName, string.Empty, ref comment))
                                        {
                                            dr1["Comments"] = comment;
                                        }

                                        this.DA_Document_Attributes_Images.Update(this.DS_Event);
                                    }
                                }
                                // Sends any deletions still pending after the loop, since only the
                                // edit branch saves inside it.
                                this.DA_Document_Attributes_Images.Update(this.DS_Event);
                            }


                            //Save the process
                            gridView3.UpdateCurrentRow();
                            // The grid row was committed just before, so this save includes any
                            // value still being edited in the grid.
                            this.DA_Document_Attributes.Update(this.DS_Event);
                        }
                        catch (Exception ex)
                        {
                            // Reports errors from taking, listing or saving pictures. Earlier
                            // errors, such as failing to fill the image table, reach the outer
                            // catch, which shows the same message.
                            System.Windows.Forms.MessageBox.Show("An error occurred taking picture \r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    else
                    {
                        FRM_Signature sig = new FRM_Signature();
                        if (sig.ShowDialog() == DialogResult.OK)
                        {
                            // The signature's file name, without folder and extension, becomes the
                            // row's Value, and EndEdit commits it so the Update below sees the
                            // change. The bitmap is then loaded from ImageDirectory under that
                            // name plus ".jpg", whatever folder sig.FileName named. For a Value of
                            // "S42", the file read is ImageDirectory\S42.jpg.
                            DataRow dr = gridView3.GetDataRow(gridView3.FocusedRowHandle);

                            dr["Value"] = Path.GetFileNameWithoutExtension(sig.FileName);

                            dr.EndEdit();

                            // The bitmap is keyed by Value in imageList1. A GSig item with that
                            // Value points at the bitmap's index, the last one in the list, so the
                            // signature editor can draw the image for this row.
                            this.imageList1.Images.Add(dr["Value"].ToString(),
                                new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"),
                                                dr["Value"] + ".jpg")));

                            ImageComboBoxItem ci = new ImageComboBoxItem(dr["Value"])
                            {
                                ImageIndex = this.imageList1.Images.Count - 1
                            };

                            this.GSig.Items.Add(ci);

                            this.DA_Document_Attributes.Update(this.DS_Event);
                            // Refreshes the grid so the row shows its new signature item.
                            gridControl4.RefreshDataSource();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred taking picture \r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Before the lookup popup opens, the shared SYSTEM_LookupSet default view is narrowed to
        /// the focused row's LookUpSet; for a set named Colours the filter is "LookupSet
        /// ='Colours'". GLookUpEdit_CloseUp clears the filter again, so it lasts only while the
        /// popup is open.
        /// </summary>
        private void GLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = false;
                this.DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", gridView3.GetFocusedRowCellValue("LookUpSet"));
            }
            catch { }
        }

        private void GLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            try
            {
                this.DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Posts a toggle change and commits the row at once, which gridView3_RowUpdated then saves
        /// without the user leaving the row. EndDataUpdate sits in finally so the view is released
        /// even when posting throws.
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
        /// Opens the time editor's popup from its button. A sender that is not a TimeEdit makes the
        /// cast null, and the resulting exception is swallowed.
        /// </summary>
        private void GTimeEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                (sender as TimeEdit).ShowPopup();
            }
            catch { }
        }

        /// <summary>
        /// Turns any value that parses as a date or time into its time of day as text. Typing
        /// "14:30" stores "14:30:00", and a full date with a time keeps only the time part. Values
        /// that do not parse pass through unchanged.
        /// </summary>
        private void GTimeEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                DateTime tme;
                if (DateTime.TryParse(e.NewValue.ToString(), out tme))
                {
                    e.NewValue = tme.TimeOfDay.ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the clicked button's caption as the cell value and commits the row. The loop
        /// resets the template GMultiChoice1's buttons to black. Each row's colours are set again
        /// from its Value when gridView3_CustomRowCellEdit clones the template.
        /// </summary>
        private void GMultiChoice1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                (sender as ButtonEdit).EditValue = e.Button.Caption;

                gridView3.PostEditor();
                foreach (EditorButton eb in this.GMultiChoice1.Buttons)
                {
                    eb.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;

                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Works the same as GMultiChoice1_ButtonClick, for PDIRadio rows, with GPDIMultiChoice as
        /// the template.
        /// </summary>
        private void GPDIMultiChoice_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                (sender as ButtonEdit).EditValue = e.Button.Caption;

                gridView3.PostEditor();
                foreach (EditorButton eb in this.GPDIMultiChoice.Buttons)
                {
                    eb.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;

                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Loads the side panel for the newly focused row, but only while the panel is expanded and
        /// the row has SOP_Text or KB_LINK. SOP_Text is used when both are present. Otherwise the
        /// article is fetched from the data service, and if the Report Server check fails, a
        /// message is shown in its place.
        /// </summary>
        private void gridView3_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow dataRow = gridView3.GetDataRow(e.FocusedRowHandle);

            if (dataRow != null && !(splitContainerControl1.Collapsed))
            {
                if (dataRow["KB_LINK"] != System.DBNull.Value || dataRow["SOP_Text"] != System.DBNull.Value)
                {
                    // The media player is closed and the browser blanked first, so nothing from
                    // the previous row keeps playing or showing.
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");

                    if (dataRow["SOP_Text"] != System.DBNull.Value)
                    {
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        LoadSOP(dataRow["SOP_Text"].ToString(), true, false);
                        SOP_Text.Refresh();
                    }
                    else
                    {
                        // The SOP text is cleared and the progress panel shown and painted before
                        // the service call, which blocks this handler until it returns.
                        xtraTabControl3.SelectedTabPageIndex = 0;
                        SOP_Text.HtmlText = string.Empty;
                        progressPanel2.Visible = true;
                        xtraTabControl3.SelectedTabPage.Refresh();

                        DataServicesClient dSC = null;
                        try
                        {
                            // Server settings come from service.config in the application's base
                            // folder.
                            Settings settings = new Settings(
                                string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

                            // Utils.CheckServer with the Report Server setting gates the call;
                            // when it fails, no client is created.
                            if (Utils.CheckServer(settings.GetString("Report Server"), 1000))
                            {
                                dSC = new DataServicesClient();
                                dSC.Open();

                                if (dSC.TestConnection())
                                {
                                    DataSet kbArticle = dSC.RequestData(
                                        Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")),
                                        string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName),
                                        "KNOWLEDGEBASE_Article",
                                        string.Format("KNOWLEDGE_BASE_Article.ID={0}", dataRow["KB_Link"]));

                                    DataRow article = kbArticle.Tables["KNOWLEDGEBASE_Article"].Rows[0];
                                    // Content_Type 1 fills the summary labels and notes and
                                    // switches to tab 1. Types 10 and 20 load the first
                                    // attachment's file name. Type 100 does the same with
                                    // LoadSOP's third argument true. Any other type loads nothing.
                                    switch (int.Parse(article["Content_Type"].ToString()))
                                    {
                                        case 1: //Summary Text Only
                                            Lab_Category.Text = article["Cat_Description"].ToString();
                                            lab_Type.Text = article["Type_Description"].ToString();
                                            lab_Subject.Text = article["Subject"].ToString();
                                            lab_Ref.Text = article["Reference"].ToString();
                                            lab_Published.Text = DateTime.Parse(article["Published"].ToString()).Date.ToShortDateString();
                                            richEditControl1.HtmlText = article["Notes"].ToString();
                                            xtraTabControl3.SelectedTabPageIndex = 1;
                                            break;

                                        case 10: //Text Document
                                            LoadSOP(kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString(), false, false);
                                            break;

                                        case 20: //Word Document
                                            LoadSOP(kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString(), false, false);
                                            break;

                                        case 100: //Web Media
                                            LoadSOP(kbArticle.Tables["KNOWLEDGEBASE_Article_Attachment"].Rows[0]["FileName"].ToString(), false, true);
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
                        catch (Exception)
                        {
                            // Any failure here is reported as a broken link, including a missing
                            // article or attachment row.
                            MessageBox.Show("An error occurred displaying document or link\r\n" +
                                            "Please report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // The client is closed only if it reached the Opened state. The
                            // progress panel is hidden on every path.
                            if (dSC != null && dSC.State == CommunicationState.Opened)
                            {
                                dSC.Close();
                            }

                            progressPanel2.Visible = false;
                        }

                    }
                }
            }
        }

        private void SOPLink_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The button opens the side panel and loads the focused row's content; rows focused
            // while the panel is open load theirs in FocusedRowChanged.
            splitContainerControl1.Collapsed = false;
            // The panel is expanded before this call because the handler does nothing while it is
            // collapsed. InvalidRowHandle stands in as the previous row, since the handler reads
            // only the new one.
            gridView3_FocusedRowChanged(gridView3, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(GridControl.InvalidRowHandle, gridView3.FocusedRowHandle));
            splitContainerControl1.Refresh();
        }

        /// <summary>
        /// Handles hyperlink clicks itself. Handled starts true so the editor does not follow the
        /// link. DownloadFile fetches the linked file and returns its local path, and LoadSOP shows
        /// it only when the download reported success and the file exists. The finally sets Handled
        /// true again, so a failed download never falls back to the editor opening the link itself.
        /// </summary>
        private void GHyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                e.Handled = true;

                string sop;
                e.Handled = DownloadFile(e.EditValue.ToString(), out sop);
                if (e.Handled && File.Exists(sop))
                {
                    LoadSOP(sop, false, false);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred displaying document or link\r\n" +
                                "Please report this as a broken link", "Link Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressPanel2.Visible = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every committed row change is saved straight to the database. A failed save is shown to
        /// the user.
        /// </summary>
        private void gridView3_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            try
            {
                // The adapter's Update sends every pending change in its table, not only e.Row, so
                // edits posted elsewhere are saved here too.
                this.DA_Document_Attributes.Update(this.DS_Event);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving the document\r\nError: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }

}
