/*
 * Runs the checklist page of an event. The attribute grid (gridView3) chooses an editor for each
 * row from its DataType, rewrites some stored values into a fixed form, and blocks editing on rows
 * flagged ReadOnly. The button handlers save attributes and add photos or signatures through the
 * PCImage camera and gallery. Finishing a document raises status 8900 upward from document to task
 * to event to job. Every handler works on the shared DS_Job and its data adapters, and the finish
 * handler reads the m_ActiveEvent, m_ActiveTask and m_ActiveDoc fields and then clears them.
 * Lookup popups filter the shared SYSTEM_LookupSet default view while they are open and clear the
 * filter when they close.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars.Docking2010;
using System.Linq;
using RalvaLio.PCImage;

namespace RalvaLio
{
    public partial class EventGeneric : BaseModule
    {
        /// <summary>
        /// Finishes the active document and rolls completion upward. A status below 8900 counts as
        /// unfinished. The task is finished when none of its Event_Task_Document rows is below
        /// 8900, the event when none of its tasks is, and the job row when no Event row is.
        /// simpleButton21 shows image 1 only when the job row is finished and image 0 on every
        /// other path. The user is then sent to the stock tab or back to tab 0.
        /// </summary>
        private void simpleButton9_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the row being edited in the grid, so the attribute save below includes
                // the user's last change.
                gridView3.UpdateCurrentRow();
                // Validate checks the focused control. Nothing is saved or changed in status
                // unless it passes.
                if (this.Validate())
                {
                    DA_Document_Attributes.Update(DS_Job);
                    CreateTile();

                    // Rows.Find returns null for an unknown key; TaskRow or EventRow being null
                    // would throw only when that level is reached, and the catch shows the error.
                    DataRow TaskRow = DS_Job.Tables["Event_Task"].Rows.Find(m_ActiveTask);
                    DataRow DocRow = DS_Job.Tables["Document"].Rows.Find(m_ActiveDoc);
                    DataRow EventRow = DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent);
                    // The document row changes first, so the task check below can see it as
                    // finished once the table is reloaded.
                    DocRow["Status"] = 8900;
                    DocRow.EndEdit();
                    DA_Document.Update(DS_Job);
                    // Each status change is logged with its table name and key. Documents use the
                    // string key and tasks and events use the numeric IDs turned to strings.
                    LogStatusChange("Document", m_ActiveDoc, 8900);

                    bool AllDocsComplete = true;
                    bool allTaskComplete = true;

                    // Clearing and refilling reloads Event_Task_Document from the database, so the
                    // check below reads stored statuses, including the one just saved for this
                    // document.
                    DS_Job.Event_Task_Document.Clear();
                    DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");

                    foreach (DataRow dr in DS_Job.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask)))
                    {
                        // The loop does not stop early, but once the flag is false it stays false.
                        // For example, statuses 8900, 9000 and 100 leave it false because 100 <
                        // 8900. A DBNull status gives an empty string, and int.Parse throws into
                        // the catch below.
                        if (int.Parse(dr["Status"].ToString()) < 8900)
                        {
                            AllDocsComplete = false;
                        }

                    }
                    // If the task has no document rows, the flag stays true and the task is
                    // finished as well.
                    if (AllDocsComplete)
                    {
                        TaskRow["Status"] = 8900;
                        TaskRow.EndEdit();
                        DA_Tasks.Update(DS_Job);
                        LogStatusChange("Task", m_ActiveTask.ToString(), 8900);
                        // Event_Task is not reloaded. The check reads the in-memory rows, where
                        // TaskRow already holds 8900.
                        foreach (DataRow Tsk in DS_Job.Tables["Event_Task"].Select(string.Format("Event_ID={0}", m_ActiveEvent)))
                        {
                            if (int.Parse(Tsk["Status"].ToString()) < 8900)
                            {
                                allTaskComplete = false;
                            }
                        }
                        if (allTaskComplete)
                        {
                            EventRow["Status"] = 8900;
                            EventRow.EndEdit();
                            DA_Event.Update(DS_Job);
                            LogStatusChange("Event", m_ActiveEvent.ToString(), 8900);
                            bool allEvents = true;
                            // Checks every row in the Event table, including the one just set, and
                            // stops at the first row below 8900.
                            foreach (DataRow evt in DS_Job.Tables["Event"].Rows)
                            {
                                if (int.Parse(evt["Status"].ToString()) < 8900)
                                {
                                    allEvents = false;
                                    break;
                                }
                            }
                            if (allEvents)
                            {
                                // Rows[0] of the Event table is assumed to hold the job-level
                                // event row; an empty Event table would throw here and the outer
                                // catch would show it.
                                this.DS_Job.Event.Rows[0]["Status"] = 8900;
                                this.DS_Job.Event.Rows[0].EndEdit();
                                this.DA_Event.Update(this.DS_Job);
                                // The job-level change is logged under m_Job rather than under an
                                // event ID.
                                this.LogStatusChange("Event", this.m_Job.ToString(), 8900);
                                // Image index 1 marks the whole job as finished.
                                this.simpleButton21.ImageIndex = 1;
                            }
                            else
                            {
                                this.simpleButton21.ImageIndex = 0;
                            }
                        }
                        else
                        {
                            this.simpleButton21.ImageIndex = 0;
                        }
                    }
                    else
                    {
                        this.simpleButton21.ImageIndex = 0;
                    }
                    // If the finished task has stock rows, the user goes to tab page 8; otherwise
                    // the user goes to the first page. In both branches the three selection fields
                    // are reset to 0 and empty strings by the end of the block.
                    if (this.DS_Job.Event_Task_Stock.Select(string.Format("Task_ID = {0}", this.m_ActiveTask)).Count<System.Data.DataRow>() > 0)
                    {
                        this.xtraTabControl1.SelectedTabPageIndex = 8;
                    }
                    else
                    {
                        m_ActiveEvent = 0;
                        m_ActiveTask = 0;
                        m_ActiveDoc = string.Empty;
                        xtraTabControl1.SelectedTabPageIndex = 0;
                    }
                    m_ActiveEvent = 0;
                    m_ActiveTask = 0;
                    m_ActiveDoc = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any failure above ends here, including a null row from Rows.Find or a status
                // that cannot be parsed. Updates that reached the database before the failure are
                // not rolled back here.
                MessageBox.Show(string.Format("An error occurred finishing the document\r\nError: {0}", ex.Message), "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The action follows the clicked button's VisibleIndex, so it depends on which panel
        /// buttons are visible and in what order. Index 0 saves the attributes and returns to the
        /// first tab, index 1 manages the equipment pictures, and index 2 does nothing.
        /// </summary>
        private void windowsUIButtonPanel3_ButtonClick(object sender, ButtonEventArgs e)
        {
            try
            {

                switch (e.Button.Properties.VisibleIndex)
                {
                    case 0: // check in
                        // PostEditor pushes the value from the open cell editor into the row.
                        // Without it, the value still being typed would not be saved.
                        gridView3.PostEditor();
                        DA_Document_Attributes.Update(DS_Job);
                        xtraTabControl1.SelectedTabPageIndex = 0;

                        break;
                    case 1: //Camera
                        // The gallery dataset is built from Equipment_Image. Each picture path is
                        // ImageDirectory\ID.jpg, so ID "A12" under "C:\Img" gives
                        // "C:\Img\A12.jpg". The Deleted and Edit flags start as false, and the
                        // gallery sets them.
                        PCImage.Camera cam = new PCImage.Camera();
                        DS_ImageGallery ds = new DS_ImageGallery();
                        foreach (DataRow dr in DS_Job.Equipment_Image.Rows)
                        {
                            string fileName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["ID"]);
                            ds.Images.AddImagesRow(dr["ID"].ToString(), fileName, dr["Tag"].ToString(), dr["Comments"].ToString(), false, false);
                        }
                        DialogResult Dr = cam.ShowGallery(ref ds);
                        // A Yes result means the user asked for a new picture. The new row's ID is
                        // the picture's file name without its extension, the equipment ID is taken
                        // from the first Event row, and the time stamp is the current time.
                        if (Dr == DialogResult.Yes)
                        {
                            string strPicturePath = string.Empty;
                            string strpicDescr = string.Empty;
                            if (cam.OneStepPicture(ref strPicturePath, string.Empty, ref strpicDescr))
                            {
                                DS_Job.Equipment_Image.AddEquipment_ImageRow(Path.GetFileNameWithoutExtension(strPicturePath), DS_Job.Event[0]["Equipment_ID"].ToString(), string.Empty, strpicDescr, true, DateTime.Now);
                                DA_Image.Update(DS_Job);
                            }
                        }
                        // Deletions and edits are applied after the gallery closes, whatever its
                        // result; FindByID returning null for an unknown ID would throw, and the
                        // error is shown.
                        foreach (DataRow dr in ds.Images.Rows)
                        {
                            // Deleted and Edit are read as booleans. Deleted takes precedence, so
                            // a row marked both is only deleted.
                            if (bool.Parse(dr["Deleted"].ToString()))
                            {
                                // Delete marks the row in DS_Job, and the following Update sends
                                // the delete to the database.
                                DS_Job.Equipment_Image.FindByID(dr["ID"].ToString()).Delete();
                                DA_Image.Update(DS_Job);
                            }
                            else if (bool.Parse(dr["Edit"].ToString()))
                            {
                                string strPicturePath = string.Empty;
                                string strpicDescr = string.Empty;
                                // The description is edited through TagPicture on the existing
                                // file. It is stored only if TagPicture returns true, but Update
                                // runs in either case.
                                DataRow updRow = DS_Job.Equipment_Image.Rows.Find(dr["ID"].ToString());
                                strPicturePath = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), updRow["ID"]);
                                strpicDescr = updRow["Comments"].ToString();
                                if (cam.TagPicture(ref strPicturePath, string.Empty, ref strpicDescr))
                                {
                                    updRow["Comments"] = strpicDescr;
                                }
                                DA_Image.Update(DS_Job);
                            }
                        }

                        break;
                    case 2: // Cancel

                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred saving the document or its pictures\r\nError: {0}", ex.Message), "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Chooses the editor for each cell as the grid draws or edits it. The Value column gets an
        /// editor from the row's DataType, the CAMCOL column gets a camera or signature button, and
        /// the SOPCOL column gets an SOP button. The Date, Select, Slide and Switch cases also
        /// write the normalised value back into the row. Any exception leaves the cell with
        /// whatever editor it already had.
        /// </summary>
        private void gridView3_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            
            try
            {
                DataRow dr = gridView3.GetDataRow(e.RowHandle);

                // The Value column is matched by field name with case ignored by upper-casing. The
                // camera and SOP columns are matched by column Name instead.
                if (e.Column.FieldName.ToUpper() == "VALUE")
                {
                    // DataType is stored as a number and compared with the DataType enum values. A
                    // number that matches no case leaves e.RepositoryItem as it was.
                    switch (int.Parse(dr["DataType"].ToString()))
                    {
                        case (int)DataType.Text: //Text
                            e.RepositoryItem = GTextEdit;
                            #region MaskCreate
                            if ((dr["LookUpSet"] != DBNull.Value) || dr["LookUpSet"].ToString() != string.Empty)
                            {
                                // The mask comes from this row's LookUpSet, read through a view of
                                // its own, so the lookup list's shared DefaultView stays unfiltered.
                                DataView lv = new DataView(DS_Job.Tables["SYSTEM_LookupSet"]) { RowFilter = string.Format("LookupSet ='{0}'", dr["LookUpSet"]) };
                                // ToTable copies the filtered rows. Only the first matching lookup
                                // row supplies the mask.
                                DataTable dt = lv.ToTable();
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow r = dt.Rows[0];
                                    if (r != null)
                                    {
                                        // Cloning lets the mask apply to this cell only. Editing
                                        // GTextEdit directly would change every text cell in the
                                        // grid. The lookup row's Value holds the mask and format
                                        // string, and its Description is parsed as the SaveLiteral
                                        // flag.
                                        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit t = (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)GTextEdit.Clone();
                                        t.Mask.EditMask = r["Value"].ToString();
                                        t.Mask.SaveLiteral = bool.Parse(r["Description"].ToString());
                                        t.EditFormat.FormatString = r["Value"].ToString();
                                        t.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                        e.RepositoryItem = t;
                                    }
                                }

                            }
                            #endregion
                            break;
                        case (int)DataType.Hyperlink: //Link
                            e.RepositoryItem = GHyperLinkEdit;
                            break;
                        case (int)DataType.Memo: //memo
                            e.RepositoryItem = GMemoEdit;
                            break;
                        case (int)DataType.MemoEx: //Ex 
                            e.RepositoryItem = GMemoExEdit;
                            break;
                        case (int)DataType.RTF: //rich
                            e.RepositoryItem = GRichTextEdit;
                            break;
                        case (int)DataType.Date: //Date
                            e.RepositoryItem = GDateEdit;
                            // A date value that parses is written back as a DateTime, so the date
                            // editor gets a typed value. BeginDataUpdate and EndDataUpdate wrap
                            // the write.
                            if (e.CellValue.ToString() != string.Empty)
                            {
                                DateTime dt;
                                if (DateTime.TryParse(e.CellValue.ToString(), out dt))
                                {
                                    gridView3.BeginDataUpdate();
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = dt;
                                    gridView3.EndDataUpdate();
                                }
                            }
                            break;
                        case (int)DataType.Time: //Time
                            e.RepositoryItem = GTimeEdit;
                            break;
                        case (int)DataType.Formula: //Double
                            e.RepositoryItem = GCalcEdit;
                            break;
                        case (int)DataType.Number: //Integer
                            e.RepositoryItem = GSpinEdit;
                            break;
                        case (int)DataType.Track: //Track Bar
                            e.RepositoryItem = GTrackBar;
                            break;
                        case (int)DataType.Select: //Check Edit
                            e.RepositoryItem = GCheckEdit;
                            gridView3.BeginDataUpdate();
                            // Check and toggle rows normalise Value to a bool, with empty becoming
                            // false; a non-boolean string makes bool.Parse throw, and the data
                            // update still ends.
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                }
                                else
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                                }
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Slide: //Check Switch Left
                            e.RepositoryItem = GToggleSwitch;
                            gridView3.BeginDataUpdate();
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                }
                                else
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                                }
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Switch: //Check Switch Right
                            e.RepositoryItem = GToggleSwitch;
                            gridView3.BeginDataUpdate();
                            try
                            {
                                if (e.CellValue.ToString() != string.Empty)
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = bool.Parse(e.CellValue.ToString());
                                }
                                else
                                {
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = false;
                                }
                            }
                            finally
                            {
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Link: //Lookup
                            e.RepositoryItem = GLookUpEdit;
                            break;
                        case (int)DataType.Radio: //Multi Choice
                                 #region Multi Choice

                            // Clones the multi-choice template and highlights the button whose
                            // caption matches the stored Value, ignoring case. Value "pass"
                            // matches the caption "Pass", which turns blue and bold, while the
                            // other buttons are black and regular.
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit multi = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)GMultiChoice1.Clone();
                            foreach (DevExpress.XtraEditors.Controls.EditorButton bt in multi.Buttons)
                            {
                                if (dr["Value"].ToString().ToUpper() == bt.Caption.ToUpper())
                                {
                                    bt.Appearance.ForeColor = Color.Blue;
                                    bt.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    bt.Appearance.ForeColor = Color.Black;
                                    bt.Appearance.FontStyleDelta = FontStyle.Regular;
                                }
                            }
                            e.RepositoryItem = multi;
                            #endregion
                            break;
                        case (int)DataType.PDIRadio: //PDI Multi Choice
                            #region Multi Choice

                            // Same highlighting as the multi-choice case, built from the PDI
                            // template, so each cell shows its own selected answer.
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit pdi = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)GPDIMultiChoice.Clone();
                            foreach (DevExpress.XtraEditors.Controls.EditorButton bt in pdi.Buttons)
                            {
                                if (dr["Value"].ToString().ToUpper() == bt.Caption.ToUpper())
                                {
                                    bt.Appearance.ForeColor = Color.Blue;
                                    bt.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    bt.Appearance.ForeColor = Color.Black;
                                    bt.Appearance.FontStyleDelta = FontStyle.Regular;
                                }
                            }
                            e.RepositoryItem = pdi;
                            #endregion
                            break;
                        case (int)DataType.Signature: //signature
                            e.RepositoryItem = GSig;
                            break;


                    }
                    // Runs for every DataType case. Best-fit sizing uses the column's current
                    // visible width.
                    e.RepositoryItem.BestFitWidth = e.Column.VisibleWidth;
                }
                else if (e.Column.Name.ToUpper() == "CAMCOL")
                {
                    // Both buttons on the clone start hidden and disabled. Signature rows then
                    // show button 1 only. Other rows show button 0 only when ImageEnabled parses
                    // as true; for example, "False" leaves both buttons hidden.
                    DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit t = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)CamBTN.Clone();
                    t.Buttons[0].Visible = false;
                    t.Buttons[0].Enabled = false;
                    t.Buttons[1].Visible = false;
                    t.Buttons[1].Enabled = false;
                    if (int.Parse(dr["DataType"].ToString()) == (int)DataType.Signature) //signature
                    {
                        t.Buttons[1].Visible = true;
                        t.Buttons[1].Enabled = true;

                    }
                    else if (bool.Parse(gridView3.GetRowCellValue(e.RowHandle, "ImageEnabled").ToString()))
                    {
                        t.Buttons[0].Visible = true;
                        t.Buttons[0].Enabled = true;

                    }
                    e.RepositoryItem = t;
                }
                else if(e.Column.Name.ToUpper() == "SOPCOL")
                {
                    DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit t = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)SOPLink.Clone();
                    // The SOP button is visible when the row has either a KB_LINK or SOP_Text
                    // value. It is always enabled, so visibility alone decides whether it can be
                    // used.
                    if (dr["KB_LINK"] != DBNull.Value || dr["SOP_Text"] != DBNull.Value)
                    {
                        t.Buttons[0].Visible = true;
                    }
                    else
                    {
                        t.Buttons[0].Visible = false;
                    }
                    t.Buttons[0].Enabled = true;
                    e.RepositoryItem = t;
                }

            }

            catch { }
        }

        /// <summary>
        /// Cancels editing when the focused row's ReadOnly parses as true. If ReadOnly cannot be
        /// parsed, the exception is caught and Cancel keeps its incoming value.
        /// </summary>
        private void gridView3_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                DataRow r = gridView3.GetFocusedDataRow();
                if (r != null)
                {
                    e.Cancel = bool.Parse(r["ReadOnly"].ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Rows whose DataType text is exactly "999" get a fixed height of 100. All other rows keep
        /// the default height.
        /// </summary>
        private void gridView3_CalcRowHeight(object sender, DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs e)
        {
            if (gridView3.GetRowCellValue(e.RowHandle, "DataType").ToString() == "999")
            {
                e.RowHeight = 100;
            }
            
        }

        /// <summary>
        /// Opens the memo text in a separate editor form. The text is written back only on OK, but
        /// the grid posts the value and saves the attributes either way. The form is disposed in
        /// finally, even after a failure.
        /// </summary>
        private void GMemoEdit_DoubleClick(object sender, EventArgs e)
        {
            FRM_TextEdit ce = null;
            try
            {

                ce = new FRM_TextEdit();
                ce.richEditControl1.Text = (sender as DevExpress.XtraEditors.BaseEdit).EditValue.ToString();
                if (ce.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    (sender as DevExpress.XtraEditors.BaseEdit).EditValue = ce.richEditControl1.Text;
                }
                gridView3.PostEditor();
                DA_Document_Attributes.Update(DS_Job);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred saving text\r\nError: {0}", ex.Message), "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (ce != null) { ce.Dispose(); }
            }
        }

        /// <summary>
        /// Handles the CAMCOL buttons for the focused row. Every DataType numerically below
        /// Signature goes through picture handling for that attribute, and any other value goes
        /// through signature capture.
        /// </summary>
        private void Camera_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                string strPicturePath = string.Empty;
                string strpicDescr = string.Empty;
                PCImage.Camera cam = new PCImage.Camera();
                DataRow dr = gridView3.GetFocusedDataRow();
                if (dr != null)
                {
                    if (int.Parse(dr["DataType"].ToString()) < (int)DataType.Signature) //standard Pic
                    {
                        // Clearing first and filling with the document and attribute parameters
                        // leaves only this attribute's pictures in Document_Attribute_Image.
                        DS_Job.Document_Attribute_Image.Clear();
                        DA_Document_Attribute_Image.SelectCommand.Parameters["Document_ID"].Value = dr["Document_ID"];
                        DA_Document_Attribute_Image.SelectCommand.Parameters["Attribute_ID"].Value = dr["ID"];
                        DA_Document_Attribute_Image.Fill(this.DS_Job);
                        try
                        {
                            // With no existing pictures, the camera opens directly and uses the
                            // attribute's public description as its prompt. With pictures, the
                            // gallery opens first.
                            if (DS_Job.Document_Attribute_Image.Rows.Count == 0)
                            {
                                if (cam.OneStepPicture(ref strPicturePath, dr["Public_Description"].ToString(), ref strpicDescr))
                                {

                                    DS_Job.Document_Attribute_Image.AddDocument_Attribute_ImageRow(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(strPicturePath), strpicDescr);
                                    DA_Document_Attribute_Image.Update(DS_Job);
                                }
                            }
                            else
                            {
                                DS_ImageGallery ds = new DS_ImageGallery();
                                foreach (DataRow imgRow in DS_Job.Document_Attribute_Image.Rows)
                                {
                                    // Gallery paths follow the same ImageDirectory\ID.jpg pattern,
                                    // using Image_ID. Every entry gets the attribute's public
                                    // description as its tag.
                                    strPicturePath = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), imgRow["Image_ID"]);
                                    ds.Images.AddImagesRow(imgRow["Image_ID"].ToString(), strPicturePath, dr["Public_Description"].ToString(), imgRow["Comments"].ToString(), false, false);
                                }
                                DialogResult res = cam.ShowGallery(ref ds);
                                if (res == System.Windows.Forms.DialogResult.Yes)
                                {
                                    strPicturePath = string.Empty;
                                    strpicDescr = string.Empty;
                                    if (cam.OneStepPicture(ref strPicturePath, string.Empty, ref strpicDescr))
                                    {

                                        DS_Job.Document_Attribute_Image.AddDocument_Attribute_ImageRow(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), Path.GetFileNameWithoutExtension(strPicturePath), strpicDescr);
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                }
                                foreach (DataRow imgRow in ds.Images.Rows)
                                {
                                    if (bool.Parse(imgRow["Deleted"].ToString()))
                                    {
                                        // The image row is found by its three-part key: document,
                                        // attribute and image ID. Its delete is sent to the
                                        // database at once.
                                        DS_Job.Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), imgRow["ID"].ToString()).Delete();
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                    else if (bool.Parse(imgRow["Edit"].ToString()))
                                    {
                                        strPicturePath = string.Empty;
                                        strpicDescr = string.Empty;
                                        DataRow updRow = DS_Job.Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(dr["Document_ID"].ToString(), int.Parse(dr["ID"].ToString()), imgRow["ID"].ToString());
                                        // The file path is built from updRow["Image_ID"], as the
                                        // gallery was filled.
                                        strPicturePath = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), updRow["Image_ID"]);
                                        strpicDescr = updRow["Comments"].ToString();
                                        if (cam.TagPicture(ref strPicturePath, string.Empty, ref strpicDescr))
                                        {
                                            updRow["Comments"] = strpicDescr;
                                        }
                                        DA_Document_Attribute_Image.Update(DS_Job);
                                    }
                                }
                            }
                            // After any picture change, the current attribute row is committed and
                            // saved.
                            gridView3.UpdateCurrentRow();
                            DA_Document_Attributes.Update(DS_Job);
                        }
                        catch (Exception ex)
                        {
                            // Picture failures are reported here with their own message, so they
                            // do not fall through to the signature error below.
                            MessageBox.Show(string.Format("An error occurred taking picture \r\nError: {0}", ex.Message), "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                    }
                    else //signature
                    {
                        FRM_Signature frm = new FRM_Signature();
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The signature file name without its extension becomes Value. The
                            // image is loaded from ImageDirectory\Value.jpg and added to
                            // imageList1 under that key, and GSig gets an item pointing at the new
                            // last index. For example, a list that grows to 5 images gives index
                            // 4.
                            DataRow updRow = gridView3.GetDataRow(gridView3.FocusedRowHandle);
                            updRow["Value"] = Path.GetFileNameWithoutExtension(frm.FileName);
                            updRow.EndEdit();
                            imageList1.Images.Add(updRow["Value"].ToString(), new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), updRow["Value"] + ".jpg")));
                            GSig.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = updRow["Value"], ImageIndex = imageList1.Images.Count - 1 });
                            DA_Document_Attributes.Update(DS_Job);
                            gridControl4.RefreshDataSource();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred saving the signature\r\nError: {0}", ex.Message), "Signature Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Before the lookup list opens, the shared default view is filtered to the focused row's
        /// LookUpSet, so the list shows only that set. For example, "Colours" gives the filter
        /// LookupSet ='Colours'. CloseUp removes the filter.
        /// </summary>
        private void GLookUpEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = false;
                DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", gridView3.GetFocusedRowCellValue("LookUpSet"));
            }
            catch { }
        }

        private void GLookUpEdit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            try
            {
                // Clearing the filter brings back every lookup row for other users of the default
                // view.
                DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Posts and commits each toggle change as soon as it happens, so the row's boolean Value
        /// changes without the cell losing focus. The data update is always ended in finally.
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
        /// Clicking the time editor's button opens its popup.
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
        /// Keeps only the time of day from any value that parses. A value parsing to half past two
        /// in the afternoon becomes "14:30:00". Values that do not parse pass through unchanged.
        /// </summary>
        private void GTimeEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime dt;
                if (DateTime.TryParse(e.NewValue.ToString(), out dt))
                {
                    e.NewValue = dt.TimeOfDay.ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the clicked button's caption as the cell value and commits the row. The
        /// recolouring here acts on the template buttons. CustomRowCellEdit highlights the cell's
        /// own clone from the stored Value when it assigns the editor.
        /// </summary>
        private void GMultiChoice1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();

                foreach (DevExpress.XtraEditors.Controls.EditorButton bt in GMultiChoice1.Buttons)
                {
                    bt.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }

        /// <summary>
        /// Same as the multi-choice click, applied to the PDI template's buttons.
        /// </summary>
        private void GPDIMultiChoice_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                (sender as DevExpress.XtraEditors.ButtonEdit).EditValue = e.Button.Caption;
                gridView3.PostEditor();

                foreach (DevExpress.XtraEditors.Controls.EditorButton bt in GPDIMultiChoice.Buttons)
                {
                    bt.Appearance.ForeColor = Color.Black;
                }
                e.Button.Appearance.ForeColor = Color.Blue;
                gridView3.UpdateCurrentRow();
            }
            catch { }
        }
    }
}
