/*
 * Drives the later steps of the machine receipt form: tab navigation, a questionnaire document
 * split into sections, and photo and signature capture. BuildDocumentMenu loads the sections of
 * the first document and makes one push button per section. Section clicks and the Back and Next
 * buttons all go through StepDoc, which saves pending answers, checks required answers in the
 * current section and then filters gridView3 to the chosen section. m_DocStep holds the current
 * 1-based section and m_Step the outer step; images live as ID.jpg files under the app domain's
 * ImageDirectory, and gallery deletes and comment edits are written back through the data
 * adapters.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.Data;
using RalvaLio.PCImage;

namespace RalvaLio
{
    public partial class MachineReceipt : BaseModule
    {
        /// <summary>
        /// Shows a gallery of the equipment images tagged OTHER and applies what the user did
        /// there. A Yes answer hands the capture of a new picture to MachineImage_Click. Any
        /// exception in the whole sequence ends it with an error box, so rows after a failing one
        /// are not processed.
        /// </summary>
        private void OtherImages_Click(object sender, EventArgs e)
        {
            
            try 
            {
                
                Camera Cpic = new Camera();
                DS_ImageGallery Res = new DS_ImageGallery();
                // The tag test ignores case, so "other" and "Other" both qualify; images with any
                // other tag never appear here and so can't be deleted or edited from this button.
                foreach (DataRow dr in DS_Receipt.Equipment_Image.Rows)
                {
                    if (dr["Tag"].ToString().ToUpper() == "OTHER")
                    {
                        // The path is built as ImageDirectory, a backslash, the row ID and ".jpg",
                        // so a row with ID 42 maps to the file 42.jpg in that directory.
                        string ph = string.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory"));
                        ph += dr["ID"].ToString();
                        ph += ".jpg";
                        // The gallery works on its own dataset, not on DS_Receipt; its Deleted and
                        // Edit columns are read back afterwards to change the real rows.
                        Res.Images.AddImagesRow(dr["ID"].ToString(), ph, dr["Tag"].ToString(), dr["Comments"].ToString(), false, false);
                    }
                     
                    
                }
                // Res is passed by ref, so the loop below reads whatever gallery dataset the
                // dialog leaves in it.
                DialogResult Response = Cpic.ShowGallery(ref Res);
                    if (Response == DialogResult.Yes)
                    {
                        // The same sender goes to MachineImage_Click, and the button's Tag is
                        // cleared afterwards; a sender that is not a SimpleButton makes the cast
                        // yield null and throw, which lands in the catch.
                        MachineImage_Click(sender, e);
                        (sender as SimpleButton).Tag = string.Empty;
                    }
                    // Deleted is tested before Edit, so a row flagged both ways is only deleted.
                    foreach (DataRow dr in Res.Images.Rows)
                        {
                            if (bool.Parse(dr["Deleted"].ToString()))
                            {
                                // FindByID looks the row up by primary key; Delete only marks it,
                                // and the DA_Image.Update below sends the delete to the database.
                                DS_Receipt.Equipment_Image.FindByID(dr["ID"].ToString()).Delete();
                            }
                            else if (bool.Parse(dr["Edit"].ToString()))
                            {
                                string photoName = string.Empty;
                                string comments = string.Empty;
                                // Rows.Find also searches by primary key, giving the same row that
                                // FindByID would.
                                DataRow editRow = DS_Receipt.Equipment_Image.Rows.Find(dr["ID"].ToString());
                                photoName = string.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory"));
                                photoName += editRow["ID"].ToString();
                                photoName += ".jpg";
                                comments = editRow["Comments"].ToString();
                                // The button's Text is passed as the picture's label; the comment
                                // is written back only when TagPicture returns true, so a
                                // cancelled dialog leaves it unchanged.
                                if (Cpic.TagPicture(ref photoName, (sender as SimpleButton).Text, ref comments))
                                {
                                    editRow["Comments"] = comments;
                                }
                                // Saving after each edit keeps earlier comment changes even if a
                                // later row throws.
                                DA_Image.Update(DS_Receipt);
                            }
                        }
                        // This final save commits the deletes, which are otherwise only marked in
                        // the dataset.
                        DA_Image.Update(DS_Receipt);
                    
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving image\r\nError: " + ex.Message, "Image", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

        }

        /// <summary>
        /// Moves to the fourth tab page (index 3), the same page Skip_Click selects.
        /// </summary>
        private void Btn_Next3_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 3;
        }

        /// <summary>
        /// Jumps to tab index 4; StepDoc shows this button in place of simpleButton4 once the last
        /// document section is reached.
        /// </summary>
        private void simpleButton7_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 4;
        }

        /// <summary>
        /// Skip lands on the same tab as Btn_Next3_Click, so nothing on the skipped page is done
        /// first.
        /// </summary>
        private void Skip_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 3;
        }

        /// <summary>
        /// Builds the section buttons only while no sections are loaded, so later calls do nothing.
        /// It needs at least one Event_Task_Document row for the document ID and at least one
        /// returned section, because the first button is checked unconditionally.
        /// </summary>
        private void BuildDocumentMenu()
        {
            if (DS_Receipt.Event_Task_Document_Section.Rows.Count == 0)
            {
                windowsUIButtonPanel1.Buttons.Clear();

                // Only the first document row is used; the sections are fetched for that document
                // ID alone.
                DA_Sections.SelectCommand.Parameters["Document_ID"].Value = DS_Receipt.Event_Task_Document.Rows[0]["ID"];
                DA_Sections.Fill(DS_Receipt, "Event_Task_Document_Section");
                foreach (DataRow dr in DS_Receipt.Event_Task_Document_Section.Rows)
                {
                    DevExpress.XtraBars.Docking2010.WindowsUIButton subButton = new DevExpress.XtraBars.Docking2010.WindowsUIButton(dr["Section_Name"].ToString(), DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton);
                    // The Section_ID kept in Tag is what the click handler matches buttons on and
                    // what StepDoc puts into the grid filter.
                    subButton.Tag = dr["Section_ID"].ToString();

                    windowsUIButtonPanel1.Buttons.Add(subButton);
                }
                // Checking the first button lets StepDoc(0) find a checked button and settle on
                // section 1.
                windowsUIButtonPanel1.Buttons[0].Properties.Checked = true;
            }
        }

        /// <summary>
        /// Converts the clicked button into its 1-based position and checks it, unchecking the
        /// rest. The checks change before StepDoc validates, so when required answers keep the user
        /// in the current section, the marks stay as set here while m_DocStep and the grid filter
        /// stay on the old section.
        /// </summary>
        private void windowsUIButtonPanel1_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            int index = 0;
            // The counter runs from 1 to Count so that index is already 1-based, matching
            // m_DocStep; Buttons is indexed with Button - 1.
            for (int Button = 1; Button <= windowsUIButtonPanel1.Buttons.Count; Button++)
            {
                if (windowsUIButtonPanel1.Buttons[Button - 1].Properties.Tag == e.Button.Properties.Tag)
                {
                    windowsUIButtonPanel1.Buttons[Button - 1].Properties.Checked = true;
                    // If more than one button matched, the last match wins; with no match index
                    // stays 0, which StepDoc treats as 'use the checked button'.
                    index = Button;
                }
                else
                    windowsUIButtonPanel1.Buttons[Button - 1].Properties.Checked = false;
            }
            // Navigation by click, Back and Next all end in StepDoc, so the validation and filter
            // logic lives in one place.
            StepDoc(index);
        }

        /// <summary>
        /// Moves the document view to a 1-based section after saving answers and validating the
        /// current section. A step in range moves only when every required answer in the visible
        /// rows has a value. Any other nonzero step, such as Count + 1, skips both validation and
        /// move and only refreshes the buttons and filter for the current m_DocStep.
        /// </summary>
        private void StepDoc(int step)
        {
            // Answers are saved before any check, so they persist even when validation then blocks
            // the move.
            DA_Document_Attributes.Update(DS_Receipt);
            // A step of 0 means no button matched, so the step is recovered from whichever button
            // is checked; this loop assumes at least one button is checked, or it runs past the
            // end of the collection.
            if (step == 0)
            {
                int index = 1;
                while (!windowsUIButtonPanel1.Buttons[index - 1].Properties.Checked)
                    index = index + 1;
                m_DocStep = index;
            }
            else if (step >0 && step <= windowsUIButtonPanel1.Buttons.Count)
            {
                //check for required field
                bool gotNext = true;
                // Every row under the current section filter is checked, also one scrolled out of
                // view; required answers in other sections never block navigation.
                for (int Row = 0; Row < gridView3.RowCount; Row++)
                {
                    // GetDataRow returns null for handles without a data row, such as group rows,
                    // and those are skipped.
                    if (gridView3.GetDataRow(Row) != null)
                    {
                        // Required is parsed from text, so a missing value (empty text) throws
                        // here; StepDoc has no catch, so the exception reaches the caller.
                        if (bool.Parse(gridView3.GetRowCellValue(Row, "Required").ToString()))
                        {
                            // Only a database null counts as missing, so an empty string entered
                            // as an answer passes the check.
                            if (gridView3.GetRowCellValue(Row, "Value") == DBNull.Value)
                            {
                                gotNext = false;
                                // Each missing row takes the focus in turn, but the refresh below
                                // refocuses the first row anyway.
                                gridView3.FocusedRowHandle = Row;
                                gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
                                gridView3.InvalidateRowCell(Row,
                                        gridView3.Columns["Value"]);
                            }
                        }
                    }
                }
                // With one or more missing answers the buttons and m_DocStep are left alone, and
                // the code below redraws the current section.
                if (gotNext)
                {
                    // Every other button is unchecked before the target is checked, so exactly one
                    // section is marked.
                    for (int Button = 1; Button <= windowsUIButtonPanel1.Buttons.Count; Button++)
                    {
                        if (Button != step)
                            windowsUIButtonPanel1.Buttons[Button - 1].Properties.Checked = false;
                    }
                    m_DocStep = step;
                    windowsUIButtonPanel1.Buttons[m_DocStep - 1].Properties.Checked = true;
                }
            }

            // Back is hidden when m_Step is 2; otherwise simpleButton5_Click steps back a section
            // or leaves for tab 2.
            simpleButton5.Visible = !(m_Step == 2);
            // Next is hidden on the last section, and simpleButton7, which opens tab 4, takes its
            // place.
            simpleButton4.Visible = !(m_DocStep == windowsUIButtonPanel1.Buttons.Count);
            simpleButton7.Visible = !simpleButton4.Visible;
            // The filter, caption and focus changes are wrapped in one data update so the grid
            // refreshes once.
            gridView3.BeginDataUpdate();
            // With the current button's Tag being 7 the filter reads Section_ID==7, so the grid
            // lists only that section's attributes.
            gridView3.ActiveFilterString = "Section_ID==" + windowsUIButtonPanel1.Buttons[m_DocStep - 1].Properties.Tag;
            gridView3.ViewCaption = windowsUIButtonPanel1.Buttons[m_DocStep - 1].Properties.Caption;
            gridView3.ActiveFilterEnabled = true;
            gridView3.Focus();
            // GetRowHandle(0) is the first visible row under the new filter.
            gridView3.FocusedRowHandle = gridView3.GetRowHandle(0);
            gridView3.EndDataUpdate();
        }

        /// <summary>
        /// Inside the document, Back goes to the previous section, and StepDoc still checks the
        /// current section's required answers first. On section 1 it leaves the document, lowering
        /// m_Step by one and showing tab 2.
        /// </summary>
        private void simpleButton5_Click(object sender, EventArgs e)
        {
            if (m_DocStep > 1)
            {
                StepDoc(m_DocStep - 1);
                return;
            }
            m_Step -= 1;
            xtraTabControl1.SelectedTabPageIndex = 2;
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            // The Next button is hidden on the last section, so this normally asks for a step
            // within range.
            StepDoc(m_DocStep + 1);
        }

        /// <summary>
        /// Handles the bottom panel by the clicked button's visible position. Position 0 saves
        /// answers and returns to the first tab; position 1 opens a gallery of all equipment
        /// images, unlike OtherImages_Click, which shows only OTHER ones. Other positions do
        /// nothing, and this handler has no catch.
        /// </summary>
        private void windowsUIButtonPanel3_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            switch (e.Button.Properties.VisibleIndex)
            {
                default:
                    break;
                case 0:
                    DA_Document_Attributes.Update(DS_Receipt);
                    xtraTabControl1.SelectedTabPageIndex = 0;
                    break;
                case 1:
                    Camera Cpic = new Camera();
                    DS_ImageGallery Res = new DS_ImageGallery();
                    foreach (DataRow dr in DS_Receipt.Equipment_Image.Rows)
                    {
                        // Same ImageDirectory\ID.jpg naming as in OtherImages_Click, built in one
                        // format call.
                        String ph = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["ID"]);
                        Res.Images.AddImagesRow(dr["ID"].ToString(), ph, dr["Tag"].ToString(), dr["Comments"].ToString(), false, false);
                    }
                    DialogResult Response = Cpic.ShowGallery(ref Res);
                    if (Response == DialogResult.Yes)
                    {
                        //Take a picture
                        string photoName = string.Empty;
                        string Comments = string.Empty;
                        // An empty label is passed, and the new picture is only stored when
                        // OneStepPicture returns true.
                        if (Cpic.OneStepPicture(ref photoName, string.Empty, ref Comments))
                        {
                            // The image ID is the file name without ".jpg", which keeps the ID.jpg
                            // naming the gallery paths rely on; the equipment ID comes from the
                            // first Event row and the tag is left empty.
                            DS_Receipt.Equipment_Image.AddEquipment_ImageRow(Path.GetFileNameWithoutExtension(photoName), DS_Receipt.Event[0]["Equipment_ID"].ToString(), string.Empty, Comments, true, DateTime.Now);
                            DA_Image.Update(DS_Receipt);
                        }
                    }
                    // The new picture is not in Res, so this loop only acts on images that existed
                    // when the gallery opened.
                    foreach (DataRow dr in Res.Images.Rows)
                    {
                        if (bool.Parse(dr["Deleted"].ToString()))
                        {
                            DS_Receipt.Equipment_Image.FindByID(dr["ID"].ToString()).Delete();
                        }
                        else if (bool.Parse(dr["Edit"].ToString()))
                        {
                            string photoName = string.Empty;
                            string Comments = string.Empty;
                            DataRow editRow = DS_Receipt.Equipment_Image.Rows.Find(dr["ID"].ToString());
                            photoName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), editRow["ID"]);
                            Comments = editRow["Comments"].ToString();
                            // Unlike OtherImages_Click, no label text is passed when re-tagging
                            // here.
                            if (Cpic.TagPicture(ref photoName, string.Empty, ref Comments))
                            {
                                editRow["Comments"] = Comments;
                            }
                            DA_Image.Update(DS_Receipt);

                        }
                    }
                    // Commits the deletes marked above, which are not saved otherwise.
                    DA_Image.Update(DS_Receipt);
                break;
            }

        }

        #region Machine Document

        /// <summary>
        /// Chooses the editor for each cell of gridView3. Value cells get an editor from the row's
        /// DataType. CAMCOL and SOPCOL cells get a per-row copy of a button template. Every
        /// exception is swallowed, so a row with bad data keeps whatever editor the event already
        /// held.
        /// </summary>
        private void gridView3_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
           
            try
            {
                DataRow RD =gridView3.GetDataRow(e.RowHandle);

                // The Value column is matched by field name, while the camera and SOP columns
                // below are matched by column name.
                if (e.Column.FieldName.ToUpper() == "VALUE")
                {
                    // DataType is stored as text and compared with the DataType enum's integer
                    // values; a value matching no case leaves the editor unchanged.
                    switch (int.Parse(RD["DataType"].ToString()))
                    {
                        case (int)DataType.Text:
                            e.RepositoryItem = GTextEdit;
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
                            e.RepositoryItem = GDateEdit;
                            DateTime newDate;
                            // Date values stored as text are converted to DateTime when they
                            // parse, so the date editor gets a typed value; the row itself is
                            // written, inside a data-update block, only when its text changes.
                            if (e.CellValue.ToString() != string.Empty && DateTime.TryParse(e.CellValue.ToString(), out newDate) && newDate.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                
                                    gridView3.GetDataRow(e.RowHandle)["Value"] = newDate;
                               
                                gridView3.EndDataUpdate();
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
                            // Check and toggle answers are normalised to bool, with blank becoming
                            // false; a non-empty value that is not "True" or "False" throws before
                            // the data update begins and is swallowed by the catch below. The row
                            // is written only when its text changes.
                            bool Checked = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Checked.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Checked;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Slide:
                            e.RepositoryItem = GToggleSwitch;
                            bool Slid = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Slid.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Slid;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Switch:
                            e.RepositoryItem = GToggleSwitch;
                            bool Switched = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Switched.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Switched;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        case (int)DataType.Link:
                            e.RepositoryItem = GLookUpEdit;
                            break;
                        case (int)DataType.Radio:
                            // The template is cloned so that highlighting the chosen answer for
                            // this row doesn't recolour the shared GMultiChoice1 for every row.
                            RepositoryItemButtonEdit mc = (RepositoryItemButtonEdit)GMultiChoice1.Clone();
                            foreach (EditorButton Button in mc.Buttons)
                            {
                                // Captions are compared ignoring case, so a stored value "yes"
                                // highlights a button captioned "Yes" in blue bold.
                                if (RD["Value"].ToString().ToUpper() == Button.Caption.ToUpper())
                                {
                                    Button.Appearance.ForeColor = Color.Blue;
                                    Button.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    Button.Appearance.ForeColor =Color.Black;
                                    Button.Appearance.FontStyleDelta =FontStyle.Regular;
                                }
                            }
                            e.RepositoryItem = mc;

                            break;
                        case (int)DataType.PDIRadio://PDI
                            // Same highlighting as the Radio case, but built from the
                            // GPDIMultiChoice template.
                            RepositoryItemButtonEdit mc1 = (RepositoryItemButtonEdit)GPDIMultiChoice.Clone();
                            foreach (EditorButton Button in mc1.Buttons)
                            {
                                if (RD["Value"].ToString().ToUpper() == Button.Caption.ToUpper())
                                {
                                    Button.Appearance.ForeColor = Color.Blue;
                                    Button.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    Button.Appearance.ForeColor = Color.Black;
                                    Button.Appearance.FontStyleDelta = FontStyle.Regular;
                                }
                            }
                            e.RepositoryItem = mc1;

                            break;

                        case (int)DataType.Signature:
                            e.RepositoryItem = GSig;
                            break;
                    }
                    // This runs after any matched case; if no case assigned an editor and
                    // e.RepositoryItem is null, the throw is swallowed by the catch.
                    e.RepositoryItem.BestFitWidth = e.Column.VisibleWidth;
                }
                else if (e.Column.Name.ToUpper() == "CAMCOL")
                {
                    // Both buttons of the camera template start hidden and disabled, and at most
                    // one is turned back on.
                    RepositoryItemButtonEdit cam = (RepositoryItemButtonEdit) CamBTN.Clone();
                    cam.Buttons[0].Visible = false;
                    cam.Buttons[0].Enabled = false;
                    cam.Buttons[1].Visible = false;
                    cam.Buttons[1].Enabled = false;
                    // Signature rows get button 1; other rows get button 0 only when ImageEnabled
                    // is true, so rows without images show no button.
                    if (int.Parse(RD["DataType"].ToString()) == (int)DataType.Signature)
                    {
                        cam.Buttons[1].Visible = true;
                        cam.Buttons[1].Enabled = true;
                    }
                    else if (bool.Parse(gridView3.GetRowCellValue(e.RowHandle, "ImageEnabled").ToString()))
                    {
                        cam.Buttons[0].Visible = true;
                        cam.Buttons[0].Enabled = true;
                    }
                    e.RepositoryItem = cam;
                }
                else if (e.Column.Name.ToUpper() == "SOPCOL")
                {
                    RepositoryItemButtonEdit sop = (RepositoryItemButtonEdit)SOPLink.Clone();
                    // The SOP button is shown when either KB_LINK or SOP_Text holds a value.
                    if (RD["KB_LINK"] != DBNull.Value || RD["SOP_Text"] != DBNull.Value)
                    {
                        sop.Buttons[0].Visible = true;
                    }
                    else
                    { sop.Buttons[0].Visible = false; }
                    sop.Buttons[0].Enabled = true;
                    e.RepositoryItem = sop;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Blocks editing on rows whose ReadOnly column is true. A missing focused row, or a
        /// ReadOnly value that won't parse, leaves e.Cancel untouched, so editing is allowed.
        /// </summary>
        private void gridView3_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                
                    DataRow RD = gridView3.GetFocusedDataRow();
                    if (RD != null)
                    {

                        e.Cancel = bool.Parse(RD["ReadOnly"].ToString());
                    }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the memo text in a larger FRM_TextEdit dialog and copies the text back on OK. The
        /// editor is posted and the answers are saved even when the dialog is cancelled. The dialog
        /// is disposed in finally on every path.
        /// </summary>
        private void GMemoEdit_DoubleClick(object sender, EventArgs e)
        {
            FRM_TextEdit newText = null;
            try
            {
                newText = new FRM_TextEdit();
                 // An editor whose EditValue is null throws here, and the user sees the save error
                 // box.
                 newText.richEditControl1.Text = (sender as BaseEdit).EditValue.ToString();
                 if (newText.ShowDialog() == DialogResult.OK)
                 {
                     (sender as BaseEdit).EditValue = newText.richEditControl1.Text;
                 }
                 
                // PostEditor pushes the editor's value into the data row before the adapter saves
                // it.
                gridView3.PostEditor(); 
                DA_Document_Attributes.Update(DS_Receipt);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving text\r\nError: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                if (newText != null)
                    newText.Dispose();

            }
            
        }

        /// <summary>
        /// Handles the camera-column button for the focused row. Rows whose DataType number is
        /// below Signature's go to picture capture, and all others get a signature dialog. Errors
        /// inside picture capture get their own box; anything else falls to the outer catch.
        /// </summary>
        private void Camera_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                
                
                string photoName=string.Empty;
                string Comments = string.Empty;
                Camera Cpic = new Camera();
                DataRow CurrentDoc = gridView3.GetFocusedDataRow();
                if (CurrentDoc != null)
                {
                    if (int.Parse(CurrentDoc["DataType"].ToString()) < (int)DataType.Signature)
                    {
                        // The image table is cleared and refilled for this document and attribute
                        // only, so the gallery and key lookups below see just this attribute's
                        // pictures.
                        DS_Receipt.Event_Task_Document_Attribute_Image.Clear();
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Document_ID"].Value = CurrentDoc["Document_ID"];
                        DA_Document_Attributes_Images.SelectCommand.Parameters["Attribute_ID"].Value = CurrentDoc["ID"];
                        DA_Document_Attributes_Images.Fill(DS_Receipt);

                        try
                        {
                            // With no pictures yet the camera opens straight away, using the
                            // attribute's Public_Description as the label; otherwise the gallery
                            // is shown first.
                            if (DS_Receipt.Event_Task_Document_Attribute_Image.Rows.Count == 0)
                            {
                                
                                
                                    if (Cpic.OneStepPicture(ref photoName, CurrentDoc["Public_Description"].ToString(), ref Comments))
                                    {
                                        // The stored Image_ID is the photo's file name without
                                        // ".jpg", matching the ImageDirectory\Image_ID.jpg paths
                                        // used when the gallery is rebuilt.
                                        DS_Receipt.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(CurrentDoc["Document_ID"].ToString(), int.Parse(CurrentDoc["ID"].ToString()), Path.GetFileNameWithoutExtension(photoName), Comments);
                                        DA_Document_Attributes_Images.Update(DS_Receipt);
                                    }
                                
                            }
                            else
                            {
                                DS_ImageGallery Res = new DS_ImageGallery();
                                foreach (DataRow dr in DS_Receipt.Event_Task_Document_Attribute_Image.Rows)
                                {
                                    photoName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["Image_ID"]);
                                    Res.Images.AddImagesRow(dr["Image_ID"].ToString(), photoName, dr["Tag"].ToString(), dr["Comments"].ToString(), false, false);
                                }
                                DialogResult Response = Cpic.ShowGallery(ref Res);
                                if (Response == DialogResult.Yes)
                                {
                                    //Take a picture
                                    photoName = string.Empty;
                                    Comments = string.Empty;
                                    if (Cpic.OneStepPicture(ref photoName, string.Empty, ref Comments))
                                    {
                                        DS_Receipt.Event_Task_Document_Attribute_Image.AddEvent_Task_Document_Attribute_ImageRow(CurrentDoc["Document_ID"].ToString(), int.Parse(CurrentDoc["ID"].ToString()), Path.GetFileNameWithoutExtension(photoName), Comments);
                                        DA_Document_Attributes_Images.Update(DS_Receipt);
                                    }
                                }
                                foreach (DataRow dr in Res.Images.Rows)
                                {
                                    if (bool.Parse(dr["Deleted"].ToString()))
                                    {
                                        // Images are keyed by document ID, attribute ID and image
                                        // ID together, so the lookup needs all three.
                                        DS_Receipt.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(CurrentDoc["Document_ID"].ToString(), int.Parse(CurrentDoc["ID"].ToString()), dr["ID"].ToString()).Delete();
                                    }
                                    else if (bool.Parse(dr["Edit"].ToString()))
                                    {
                                        photoName = string.Empty;
                                        Comments = string.Empty;
                                        DataRow editRow = DS_Receipt.Event_Task_Document_Attribute_Image.FindByDocument_IDAttribute_IDImage_ID(CurrentDoc["Document_ID"].ToString(), int.Parse(CurrentDoc["ID"].ToString()), dr["ID"].ToString());
                                        photoName = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), editRow["Image_ID"]);
                                        Comments = editRow["Comments"].ToString();
                                        if (Cpic.TagPicture(ref photoName, string.Empty, ref Comments))
                                        {
                                            editRow["Comments"] = Comments;
                                        }
                                        DA_Document_Attributes_Images.Update(DS_Receipt);

                                    }
                                }
                                // Saves the deletes, also when no picture was edited.
                                DA_Document_Attributes_Images.Update(DS_Receipt);
                            }
                            // UpdateCurrentRow commits the focused grid row before the attribute
                            // answers are saved.
                            gridView3.UpdateCurrentRow();
                            DA_Document_Attributes.Update(DS_Receipt);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An error occurred taking picture \r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                    else
                    {

                        // For signature rows, the answer becomes the file name of the captured
                        // signature.
                        FRM_Signature sig = new FRM_Signature();
                        if (sig.ShowDialog() == DialogResult.OK)
                        {
                            DataRow Row = gridView3.GetDataRow(gridView3.FocusedRowHandle);
                            
                            // Only the file name without extension is stored, and the image is
                            // reloaded from ImageDirectory\name.jpg on the next line.
                            Row["Value"] = Path.GetFileNameWithoutExtension(sig.FileName);
                            Row.EndEdit();
                            // The image is added under its name as key, so the index of the new
                            // item is Count - 1.
                            imageList1.Images.Add(Row["Value"].ToString(), Camera.LoadPicture(string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), Row["Value"])));
                            ImageComboBoxItem ICI = new ImageComboBoxItem();
                            ICI.Value = Row["Value"];
                            ICI.ImageIndex = imageList1.Images.Count - 1;

                            // Adding the item to GSig lets the signature editor show this image
                            // for the stored value without a reload.
                            GSig.Items.Add(ICI);
                            DA_Document_Attributes.Update(DS_Receipt);
                            gridControl4.RefreshDataSource();
                        }
                        // The dialog is disposed only when no exception happens before this line.
                        sig.Dispose();
                    }
                    

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving signature or picture\r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Narrows the shared SYSTEM_LookupSet view to the focused row's lookup set before the list
        /// opens. Single quotes are doubled for the RowFilter literal, so a set named a'b gives
        /// LookupSet ='a''b'. A null LookUpSet becomes an empty string through Convert.ToString,
        /// which filters for LookupSet = ''.
        /// </summary>
        private void GLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            try 
            {
                e.Cancel = false;
                DS_Receipt.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", Convert.ToString(gridView3.GetFocusedRowCellValue("LookUpSet")).Replace("'", "''"));
               
            }
            catch
            {

            }
        }
        #endregion
    }
}
