/*
 * Handles the document side of an event screen: adding tasks, changing a task document's status,
 * walking a document's sections step by step, managing equipment pictures and finishing a
 * document. The handlers share the typed dataset DS_Event, filled and saved through the DA_
 * adapters, and the fields m_Event, m_ActiveDoc, m_ActiveTask and m_Step. BTN_DOC_ButtonClick sets
 * the active document and task, then calls BuildDocumentMenu, which must run before StepDoc
 * because it loads the section buttons and resets m_Step. The Back, Next and Finish buttons then
 * move m_Step through StepDoc. simpleButton7_Click carries completion up from document to task to
 * event.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using RalvaLio.PCImage;
using DevExpress.XtraRichEdit.API.Layout;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraSpellChecker.ErrorDialogs;
using DevExpress.XtraEditors.Controls;

namespace RalvaLio
{
    public partial class EventViewer : BaseModule
    {
        #region Members


        #endregion Members

        /// <summary>
        /// After the add-task dialog returns OK, reloads the whole dataset for the current event so
        /// the new task shows in the grids. Lookup tables are filled first. The event-scoped
        /// adapters then get m_Event as their parameter and are filled. The equipment-scoped
        /// adapters come last because they read Equipment_ID from the Event row that DA_Event has
        /// just loaded.
        /// </summary>
        private void windowsUIButtonPanel2_ButtonClick(object sender, ButtonEventArgs e)
        {
            try
            {
                FRM_AddTask frm = new FRM_AddTask(m_Event);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    System.Threading.Thread.Sleep(1000);
                    // Clearing before the refill keeps rows that no longer come back from the
                    // database from staying in the dataset.
                    DS_Event.Clear();
                    DA_TaskList.Fill(DS_Event);
                    DA_TaskStatus.Fill(DS_Event);
                    DA_DocStatus.Fill(DS_Event);
                    DA_Lookup.Fill(DS_Event);
                    DA_Event_Type.Fill(DS_Event);
                    DA_Event_Status.Fill(DS_Event);
                    DA_TaskList.Fill(DS_Event);
                    DA_StockList.Fill(DS_Event);
                    DA_Event.SelectCommand.Parameters["ID"].Value = m_Event;
                    DA_Event_Task.SelectCommand.Parameters["Event_ID"].Value = m_Event;
                    DA_Document.SelectCommand.Parameters["Event_ID"].Value = m_Event;
                    DA_Stock.SelectCommand.Parameters["Event_ID"].Value = m_Event;
                    DA_KB.SelectCommand.Parameters["Event_ID"].Value = m_Event;
                    DA_Event.Fill(DS_Event);
                    DA_Event_Task.Fill(DS_Event);
                    DA_Document.Fill(DS_Event);
                    DA_Stock.Fill(DS_Event);
                    DA_KB.Fill(DS_Event);
                    // If DA_Event returned no row, Rows[0] throws here and the catch shows the
                    // add-task error.
                    DA_Equipment.SelectCommand.Parameters["ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                    DA_Config.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                    DA_Image.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                    DA_Image.Fill(DS_Event);
                    DA_Equipment.Fill(DS_Event);
                    DA_Config.Fill(DS_Event);
                    gridView1.RefreshData();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred adding task\r\nError: ", "Tasks", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Saves the pending changes of the table DA_Stock maps to after a row in the parts grid is
        /// edited. If the save throws, the rows that were not saved keep their pending state, and
        /// only a message is shown.
        /// </summary>
        private void gridView11_RowUpdated(object sender, RowObjectEventArgs e)
        {
            try
            {
                DA_Stock.Update(DS_Event);
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred saving parts\r\nError: ", "Parts", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Chooses which BTN_DOC button is visible from the Status cell being drawn. Status 1 and
        /// 1800 (the value Hold sets) show button 0, 1000 (the value Edit sets) shows button 1, and
        /// any other number shows button 2. Because BTN_DOC is one object, its buttons follow the
        /// most recently drawn Status cell. A null or non-numeric value makes int.Parse throw, and
        /// the empty catch leaves the buttons as they were.
        /// </summary>
        private void gridView4_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Comparing upper-cased names matches the column whatever the case of its
                // FieldName.
                if (e.Column.FieldName.ToUpper() == "STATUS")
                {
                    switch (int.Parse(e.CellValue.ToString()))
                    {
                        case 1:
                            BTN_DOC.Buttons[0].Visible = true;
                            BTN_DOC.Buttons[1].Visible = false;
                            BTN_DOC.Buttons[2].Visible = false;
                            break;
                        case 1000:
                            BTN_DOC.Buttons[1].Visible = true;
                            BTN_DOC.Buttons[0].Visible = false;
                            BTN_DOC.Buttons[2].Visible = false;
                            break;
                        case 1800:
                            BTN_DOC.Buttons[0].Visible = true;
                            BTN_DOC.Buttons[1].Visible = false;
                            BTN_DOC.Buttons[2].Visible = false;
                            break;
                        default:
                            BTN_DOC.Buttons[0].Visible = false;
                            BTN_DOC.Buttons[1].Visible = false;
                            BTN_DOC.Buttons[2].Visible = true;
                            break;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Moves the master grid's focus to the parent of the focused detail row, so gridView1
        /// follows the task that owns the focused document row.
        /// </summary>
        private void gridView4_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            gridView1.FocusedRowHandle = gridView4.GetParentRowHandle(e.FocusedRowHandle);
        }
        /// <summary>
        /// Applies the pressed button's Tag to the document whose key is the editor's text. Tag 1
        /// sets the document and the gridView1 row at t_ActiveRow to 1000 and opens the document.
        /// Tag 2 sets both to 1800. Tag 3 opens the document without changing its status. The
        /// resulting document status is copied to the event row, and then the document, task and
        /// event tables are saved. An unknown document key does nothing.
        /// </summary>
        private void BTN_DOC_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                System.Data.DataRow dPar = gridView1.GetDataRow(t_ActiveRow);
                // Rows.Find needs a primary key on Event_Task_Document, and the editor's Text is
                // used as that key value.
                DataRow dRow = DS_Event.Tables["Event_Task_Document"].Rows.Find((sender as DevExpress.XtraEditors.ButtonEdit).Text);

                if (dRow != null)
                {
                    switch (int.Parse(e.Button.Tag.ToString()))
                    {
                        case 1:// Edit
                            dRow["Status"] = 1000;
                            dPar["Status"] = 1000;
                            m_ActiveDoc = dRow["ID"].ToString();
                            m_ActiveTask = long.Parse(dRow["Task_ID"].ToString());
                            // BuildDocumentMenu leaves m_Step at 1 with the first section checked,
                            // so StepDoc(0) opens the document at its first section.
                            BuildDocumentMenu(m_ActiveDoc);
                            // The tab page is switched before StepDoc so that StepDoc's final
                            // refresh of the selected page applies to this page.
                            xtraTabControl1.SelectedTabPageIndex = 2;
                            StepDoc(0);
                            break;
                        case 2:// hold
                            dRow["Status"] = 1800;
                            dPar["Status"] = 1800;
                            break;
                        case 3:// resume
                            m_ActiveDoc = dRow["ID"].ToString();
                            m_ActiveTask = long.Parse(dRow["Task_ID"].ToString());
                            BuildDocumentMenu(m_ActiveDoc);
                            xtraTabControl1.SelectedTabPageIndex = 2;
                            StepDoc(0);
                            break;
                    }
                    dRow.EndEdit();
                    dPar.EndEdit();
                    // The event's status mirrors the document status set here, whichever task the
                    // document belongs to.
                    DS_Event.Tables["Event"].Rows[0]["Status"] = dRow["Status"];
                    DS_Event.Tables["Event"].Rows[0].EndEdit();
                    // Each adapter saves only its own table's pending rows. If one Update throws,
                    // the later ones are skipped and their rows stay pending.
                    DA_Document.Update(DS_Event);
                    DA_Event_Task.Update(DS_Event);
                    DA_Event.Update(DS_Event);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving the document status\r\nError: " + ex.Message, "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Loads one document's sections and attributes, and adds a push button per section with
        /// the section name as both its caption and its Tag. StepDoc later filters gridView3 by
        /// that Tag. The section table and the buttons are cleared first so an earlier document's
        /// sections disappear. m_Step goes back to 1 and the first button is checked. A document
        /// with no sections makes Buttons[0] throw, and any failure is handed to Utils.LaunchRepair
        /// rather than shown as a message.
        /// </summary>
        private void BuildDocumentMenu(string DocumentID)
        {
            try
            {
                DS_Event.Event_Task_Document_Section.Clear();
                windowsUIButtonPanel1.Buttons.Clear();
                m_Step = 1;
                DA_Sections.SelectCommand.Parameters["Document_ID"].Value = DocumentID;
                DA_Sections.Fill(DS_Event, "Event_Task_Document_Section");

                DA_Document_Attributes.SelectCommand.Parameters["Document_ID"].Value = DocumentID;
                // Attribute rows are not cleared, so earlier documents' rows stay in the table.
                // StepDoc's Document_ID filter keeps them out of view.
                DA_Document_Attributes.Fill(DS_Event);

                foreach (System.Data.DataRow sRow in DS_Event.Event_Task_Document_Section.Rows)
                {
                    DevExpress.XtraBars.Docking2010.WindowsUIButton btn = new DevExpress.XtraBars.Docking2010.WindowsUIButton(sRow["Section_Name"].ToString(), DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton);
                    btn.Tag = sRow["Section_Name"].ToString();

                    windowsUIButtonPanel1.Buttons.Add(btn);
                }
                windowsUIButtonPanel1.Buttons[0].Properties.Checked = true;
            }
            catch
            {
                Utils.LaunchRepair();
            }
        }
        /// <summary>
        /// Sets m_Step and redraws gridView3 for that section. Step 0 keeps the checked section. A
        /// step from 1 to the button count is taken only when Validate() returns true, and that
        /// step's button is then the only one checked. From m_Step the method sets the Back, Next
        /// and Finish buttons, filters gridView3 to the section's rows for m_ActiveDoc, and loads
        /// images for rows whose DataType is 999.
        /// </summary>
        private void StepDoc(int step)
        {
            try
            {
                // Committing and saving before the move stores values typed on the current section
                // even when validation then blocks the move.
                gridView3.UpdateCurrentRow();
                DA_Document_Attributes.Update(DS_Event);
                // Step 0 redraws the checked section's step without validating; with no section
                // checked the search runs past the buttons into the error box. Out-of-range steps also
                // just redraw, which keeps the Back and Next handlers from leaving the section list.
                if (step == 0)
                {
                    int ctr = 1;
                    // m_Step becomes the one-based index of the checked button. For example, with
                    // the third button checked, ctr goes 1, 2, 3 and m_Step ends at 3. When the
                    // first button is checked, m_Step keeps its earlier value, which
                    // BuildDocumentMenu has set to 1.
                    while (!windowsUIButtonPanel1.Buttons[ctr - 1].Properties.Checked)
                    {
                        m_Step = ++ctr;
                    }
                }
                else if (step > 0 && step <= windowsUIButtonPanel1.Buttons.Count)
                {
                    // If validation fails, m_Step and the checked buttons stay unchanged, so the
                    // current section is redrawn.
                    if (Validate())
                    {
                        // Unchecking the others leaves the target as the only checked button,
                        // which the step 0 search relies on.
                        for (int ctr = 1; ctr <= windowsUIButtonPanel1.Buttons.Count; ctr++)
                        {
                            if (ctr != step)
                            {
                                windowsUIButtonPanel1.Buttons[ctr - 1].Properties.Checked = false;
                            }
                        }
                        m_Step = step;
                        windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Checked = true;
                    }
                }

                // Going back to the first section resets the content viewers. Other sections leave
                // them as they were.
                if (m_Step == 1)
                {
                    xtraTabControl3.SelectedTabPageIndex = 0;
                    SOP_Text.HtmlText = string.Empty;
                    axWindowsMediaPlayer1.close();
                    webBrowser1.Url = new Uri("about:blank");
                }
                
                // Back is shown except on the first section, Next except on the last, and Finish
                // only where Next is hidden. With a single section, only Finish shows.
                simpleButton5.Visible = m_Step != 1;
                simpleButton4.Visible = m_Step != windowsUIButtonPanel1.Buttons.Count;
                simpleButton7.Visible = !simpleButton4.Visible;
                

                // BeginDataUpdate holds back grid updates while the filter changes and images
                // load, until EndDataUpdate below.
                gridView3.BeginDataUpdate();
                // For example, a section Tag of General and document 42 give the filter
                // Section_Name=='General' && Document_ID=='42'.
                gridView3.ActiveFilterString
                        = string.Format("Section_Name=='{0}' && Document_ID=='{1}'", windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Tag, m_ActiveDoc);
                gridView3.ViewCaption
                        = windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Caption;

                gridView3.ActiveFilterEnabled = true;
                gridView3.Focus();

                // Both lists are cleared so they hold only the images of the section now shown.
                imageList1.Images.Clear();
                GSig.Items.Clear();
                // Walks the filtered rows by visible index, turning each index into a row handle.
                // Each distinct non-empty Value on a DataType 999 row whose jpg exists under
                // AppPath\Images is loaded once, keyed by that Value. A GSig item pairs the Value
                // with the image's position in imageList1.
                for (int ctr = 1; ctr <= gridView3.RowCount; ctr++)
                {
                    System.Data.DataRow r = gridView3.GetDataRow(gridView3.GetVisibleRowHandle(ctr - 1));
                    if (r["DataType"].ToString() == "999" && r["Value"].ToString() != string.Empty)
                    {
                        if (!imageList1.Images.ContainsKey(r["Value"].ToString())
                        && File.Exists(string.Format("{0}\\Images\\{1}.jpg", AppDomain.CurrentDomain.GetData("AppPath"), r["Value"])))
                        {
                            imageList1.Images.Add(r["Value"].ToString(), new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "Images", r["Value"] + ".jpg")));
                            GSig.Items.Add(new ImageComboBoxItem(r["Value"], imageList1.Images.Count - 1));
                        }
                    }
                }

                gridView3.EndDataUpdate();

                // Focus starts on the first row of the filtered section.
                gridView3.FocusedRowHandle = gridView3.GetRowHandle(0);
                xtraTabControl1.Refresh();
                xtraTabControl1.SelectedTabPage.Refresh();
                windowsUIButtonPanel1.Refresh();
                windowsUIButtonPanel3.Refresh();
                windowsUIButtonPanel4.Refresh();
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred navigating through the document\r\nError: ", "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Handles clicks on the section buttons. A Tag of "0" returns to tab page 0. Otherwise the
        /// button whose Tag equals the clicked one is checked and the others are unchecked, then
        /// StepDoc moves there, where Validate() can still keep the current section.
        /// </summary>
        private void windowsUIButtonPanel1_ButtonClick(object sender, ButtonEventArgs e)
        {
            try
            {
                if ((e.Button.Properties.Tag).ToString() == "0")
                {
                    xtraTabControl1.SelectedTabPageIndex = 0;
                }
                else
                {
                    int step = 0;
                    for (int x = 1; x <= windowsUIButtonPanel1.Buttons.Count; x++)
                    {
                        if (windowsUIButtonPanel1.Buttons[x - 1].Properties.Tag == e.Button.Properties.Tag)
                        {
                            windowsUIButtonPanel1.Buttons[x - 1].Properties.Checked = true;
                            // Step is the one-based position of the clicked button; it stays 0 if
                            // no Tag matches, which leaves no section checked, and StepDoc then
                            // shows its navigation error.
                            step = x;
                        }
                        else
                        {
                            windowsUIButtonPanel1.Buttons[x - 1].Properties.Checked = false;
                        }
                    }

                    StepDoc(step);
                }
            }
            catch
            {
            }
        }
        #region Image Handling

        /// <summary>
        /// Handles the picture buttons by their visible position. Button 0 saves the attributes,
        /// returns to tab page 0 and collapses the task details. Button 1 copies the equipment's
        /// images into a gallery dataset and shows it. On Yes it takes one new picture and adds it
        /// as an Equipment_Image row. It then removes image rows flagged Deleted and re-tags those
        /// flagged Edit, updating their comments.
        /// </summary>
        private void windowsUIButtonPanel3_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            try
            {
                switch (e.Button.Properties.VisibleIndex)
                {
                    case 0:
                        DA_Document_Attributes.Update(this.DS_Event);
                        xtraTabControl1.SelectedTabPageIndex = 0;
                        gridView1.CollapseAllDetails();
                        break;
                    case 1:
                        Camera camera = new Camera();
                        DS_ImageGallery ds = new DS_ImageGallery();
                        foreach (DataRow row in DS_Event.Equipment_Image.Rows)
                        {
                            // Image paths follow ImageDirectory\<ID>.jpg. For example, ID 17 gives
                            // <ImageDirectory>\17.jpg.
                            string ImageFile = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), row["ID"]);
                            ds.Images.AddImagesRow(row["ID"].ToString(), ImageFile, row["Tag"].ToString(), row["Comments"].ToString(), false, false);
                        }

                        DialogResult galleryResult = camera.ShowGallery(ref ds);
                        if (galleryResult != DialogResult.Retry)
                        {
                            if (galleryResult == DialogResult.Yes)
                            {
                                string outfile = string.Empty;
                                string comment = string.Empty;
                                if (camera.OneStepPicture(ref outfile, string.Empty, ref comment))
                                {
                                    // The new row's ID is the picture's file name without
                                    // extension, which matches the ID-named files read above.
                                    DS_Event.Equipment_Image.AddEquipment_ImageRow(Path.GetFileNameWithoutExtension(outfile), DS_Event.Event[0]["Equipment_ID"].ToString(), string.Empty, comment, true, DateTime.Now);
                                    DA_Image.Update(DS_Event);
                                }
                            }
                        }
                        // The gallery flags are read even after Retry, so deletions and edits made
                        // in the gallery still apply.
                        foreach (DataRow row in ds.Images.Rows)
                        {
                            if (bool.Parse(row["Deleted"].ToString()))
                            {
                                // For an ID not in Equipment_Image, FindByID gives null. Delete
                                // then throws, the loop stops and the picture error box shows.
                                DS_Event.Equipment_Image.FindByID(row["ID"].ToString()).Delete();
                            }
                            else if (bool.Parse(row["Edit"].ToString()))
                            {
                                string newImage = string.Empty;
                                string newComment = string.Empty;
                                DataRow img = DS_Event.Equipment_Image.Rows.Find(row["ID"].ToString());
                                newImage = string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), img["ID"]);
                                newComment = img["Comments"].ToString();
                                if (camera.TagPicture(ref newImage, string.Empty, ref newComment))
                                {
                                    img["Comments"] = newComment;
                                }
                                DA_Image.Update(DS_Event);
                            }
                        }
                        // This last Update saves the deletions, which the loop does not save
                        // itself.
                        DA_Image.Update(DS_Event);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving images\r\nError: " + ex.Message, "Picture Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Image Handling

        private void simpleButton5_Click(object sender, EventArgs e)
        {
            // m_Step - 1 reaches 0 only from the first section, where this button is hidden.
            StepDoc(m_Step - 1);
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            // Past the last section the step is out of range, and there this button is hidden.
            StepDoc(m_Step + 1);
        }
        /// <summary>
        /// Finishes the current document once Validate() returns true. It saves the attributes,
        /// takes a viewer document from CreateTile and marks the document 8900. When no document of
        /// the active task is below 8900, the task is marked as well. When no task row is below
        /// 8900 either, the event is marked and the viewer activates the new document. Otherwise
        /// the screen returns to the task list. While documents of the task remain unfinished, the
        /// view stays where it is.
        /// </summary>
        private void simpleButton7_Click(object sender, EventArgs e)
        {
            DevExpress.XtraBars.Docking2010.Views.WindowsUI.Document doc = null;
            try
            {
                gridView3.UpdateCurrentRow();
                if (Validate())
                {
                    DA_Document_Attributes.Update(DS_Event);
                    doc = CreateTile();

                    // Find needs primary keys on these tables. A missing task or event row gives
                    // null, and the later assignment throws into the error box.
                    DataRow tRow = DS_Event.Tables["Event_Task"].Rows.Find(m_ActiveTask);
                    DataRow dRow = DS_Event.Tables["Event_Task_Document"].Rows.Find(m_ActiveDoc);
                    DataRow eRow = DS_Event.Tables["Event"].Rows.Find(m_Event);

                    // 8900 marks a completed document. It is saved before the sibling check so a
                    // failure cannot complete the task without it. A task without documents,
                    // completed from its row, has no document to mark.
                    if (dRow != null)
                    {
                        dRow["Status"] = 8900;
                        dRow.EndEdit();
                    }

                    DA_Document.Update(DS_Event);

                    bool taskComplete = true;
                    // For example, task 12 gives the filter Task_ID=12. A task with no documents
                    // at all skips the loop and counts as complete.
                    foreach (DataRow row in DS_Event.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask)))
                    {
                        if (int.Parse(row["Status"].ToString()) < 8900)
                        {
                            taskComplete = false;
                        }
                    }

                    if (taskComplete)
                    {
                        tRow["Status"] = 8900;
                        tRow.EndEdit();
                        DA_Event_Task.Update(DS_Event);

                        bool eventComplete = true;
                        // Every row in Event_Task is checked; the refreshes above fill that table
                        // with m_Event's tasks.
                        foreach (DataRow row in DS_Event.Tables["Event_Task"].Rows)
                        {
                            if (int.Parse(row["Status"].ToString()) < 8900)
                            {
                                eventComplete = false;
                            }
                        }

                        if (eventComplete)
                        {
                            eRow["Status"] = 8900;
                            eRow.EndEdit();
                            DA_Event.Update(DS_Event);
                        }

                        if (eventComplete)
                        {
                            M_Viewer.ActivateDocument(doc);
                            M_Viewer.ActivateContainer(M_Viewer.ActiveContentContainer.Parent);
                        }
                        else
                        {
                            // With tasks still open, the user goes back to tab page 0 with every
                            // task's details collapsed.
                            xtraTabControl1.SelectedTabPageIndex = 0;
                            gridView1.CollapseAllDetails();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred finishing the document\r\nError: " + ex.Message, "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
