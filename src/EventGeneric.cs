/*
 * Runs a task list for events and the document form filled in for each task. Cells in gridView1
 * get per-row clones of shared button editors, whose visible buttons depend on task status. Their
 * click handlers move tasks, events and documents between status codes, log most changes through
 * LogStatusChange, save through the data adapters and refill DS_Job. Opening a document calls
 * BuildDocumentMenu, which loads the document's sections and attributes and builds one panel
 * button per section, and then StepDoc(0). StepDoc saves attribute edits and filters gridView3 to
 * the current section. m_ActiveTask, m_ActiveEvent, m_ActiveDoc and m_Step are shared by these
 * handlers, so Finish, the document buttons and section navigation act on whatever an earlier
 * click set.
 */
using System;
using System.Windows.Forms;
using RalvaLio;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using DevExpress.Spreadsheet;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraMap;
using DevExpress.XtraEditors.ButtonPanel;

namespace RalvaLio
{
    public partial class EventGeneric : BaseModule
    {
        /// <summary>
        /// Gives the parts, start and complete cells of each row a clone of the shared button
        /// editor, taken after that editor's button visibility has been set for the row. Setting
        /// visibility after Clone would change only the shared template, and so only rows cloned
        /// later. Any exception is swallowed before e.RepositoryItem is assigned.
        /// </summary>
        private void gridView1_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                if (e.Column.Name.ToUpper() == "COLADDPARTS")
                {
                    DataRow dr = gridView1.GetDataRow(e.RowHandle);
                    BTN_Parts.Buttons[0].Visible = false;
                    // The parts button shows only when the task's row in the Task table has Type
                    // "2000". A Task_ID missing from that table makes Find return null, and the
                    // resulting exception is swallowed.
                    if (DS_Job.Tables["Task"].Rows.Find(dr["Task_ID"])["Type"].ToString() == "2000")
                        BTN_Parts.Buttons[0].Visible = true;

                    e.RepositoryItem = (BTN_Parts.Clone() as DevExpress.XtraEditors.Repository.RepositoryItem);
                }
                else if (e.Column.Name.ToUpper() == "COLSTART")
                {
                    DataRow dr = gridView1.GetDataRow(e.RowHandle);
                    BTN_Start.Buttons[0].Visible = false;
                    BTN_Start.Buttons[1].Visible = false;
                    // Status 1, 29, 100 and 1800 show button 0, which BTN_Start_ButtonClick treats
                    // as Clock In. Status 1000 shows button 1, Finish. Any other status, such as
                    // 8900, shows neither.
                    switch (int.Parse(dr["Status"].ToString()))
                    {
                        case 1:
                        case 29:
                        case 100:
                            BTN_Start.Buttons[0].Visible = true;
                            break;
                        case 1000:
                            BTN_Start.Buttons[1].Visible = true;
                            break;
                        case 1800:
                            BTN_Start.Buttons[0].Visible = true;
                            break;
                    }

                    e.RepositoryItem = (BTN_Start.Clone() as DevExpress.XtraEditors.Repository.RepositoryItem);
                }
                else if (e.Column.Name.ToUpper() == "COLCOMPLETE")
                {
                    DataRow dr = gridView1.GetDataRow(e.RowHandle);
                    BTN_Complete.Buttons[0].Visible = false;
                    BTN_Complete.Buttons[1].Visible = false;

                    // At status 1000, button 0 shows only when the task has no document links.
                    // Status 1, 29, 100 and 1800 show nothing, and any other status shows button
                    // 1.
                    switch (int.Parse(dr["Status"].ToString()))
                    {
                        case 1000:
                            DataView dv = DS_Job.Tables["Event_Task_Document"].DefaultView;
                            // Setting RowFilter on the table's DefaultView filters that shared
                            // view, and the filter stays in place after this method returns.
                            dv.RowFilter = "Task_ID = " + dr["ID"];
                            if (dv.Count == 0)
                            {
                                BTN_Complete.Buttons[0].Visible = true;
                                BTN_Complete.Buttons[1].Visible = false;
                            }
                            break;
                        case 1:
                        case 29:
                        case 100:
                        case 1800:
                            break;
                        default:
                            BTN_Complete.Buttons[1].Visible = true;
                            break;
                    }
                    e.RepositoryItem = (BTN_Complete.Clone() as DevExpress.XtraEditors.Repository.RepositoryItem);
                }
            }
            catch { }
        }

        /// <summary>
        /// Clock In (button 0) starts the task named by the clicked cell's EditValue and opens one
        /// of its documents. Finish (button 1) sets the focused task, its active document and its
        /// event to 1800. Either way the changes are then saved and the task data reloaded, and any
        /// exception, such as a non-numeric status, is shown in a message box.
        /// </summary>
        private void BTN_Start_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                switch (e.Button.Index)
                {
                    case 0: // Clock In
                        m_ActiveDoc = string.Empty;
                        // EditValue holds the task's key. Find with an unknown key returns null,
                        // so the next line throws into the message box.
                        DataRow drTask = DS_Job.Event_Task.Rows.Find(((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString()));
                        m_ActiveTask = long.Parse(drTask["ID"].ToString());
                        m_ActiveEvent = long.Parse(drTask["Event_ID"].ToString());
                        // The task and its event are raised to 1000 only when they differ, so
                        // clocking in a second time logs no repeat change.
                        if (short.Parse(drTask["Status"].ToString()) != 1000)
                        {
                            drTask["Status"] = 1000;
                            drTask.EndEdit();
                            LogStatusChange("Task", m_ActiveTask.ToString(), 1000);
                        }
                        if (short.Parse(DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent)["Status"].ToString()) != 1000)
                        {
                            DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent)["Status"] = 1000;
                            DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent).EndEdit();
                            LogStatusChange("Event", m_ActiveEvent.ToString(), 1000);
                        }

                        // Focuses the visible row that holds the active task; if it appears twice,
                        // the last match wins. Visible indices start at 0, hence ix - 1.
                        for (int ix = 1; ix <= gridView1.RowCount; ix++)
                        {
                            if (long.Parse(gridView1.GetRowCellValue(gridView1.GetVisibleRowHandle(ix - 1), "ID").ToString()) == m_ActiveTask)
                                gridView1.FocusedRowHandle = gridView1.GetVisibleRowHandle(ix - 1);
                        }
                        // GetDetailView returns a view only for an expanded detail, so the expand
                        // has to come first.
                        gridView1.ExpandMasterRow(gridView1.FocusedRowHandle);
                        if (gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) != null)
                        {
                            DataRow drDoc = null;
                            // The document is chosen by first match in table order: a link at 1800
                            // first, then a link at 1000 or below. The m_ActiveDoc == string.Empty
                            // test keeps the first match. Example: links A at 8900, B at 1 and C
                            // at 1800 choose C; with C absent, B is chosen.
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow dr in DS_Job.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(dr["Task_ID"].ToString()) && int.Parse(dr["Status"].ToString()) == 1800)
                                    {
                                        m_ActiveDoc = dr["Document_ID"].ToString();
                                        drDoc = dr;
                                    }
                                }
                            }
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow dr in DS_Job.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(dr["Task_ID"].ToString()) && int.Parse(dr["Status"].ToString()) <= 1000)
                                    {
                                        m_ActiveDoc = dr["Document_ID"].ToString();
                                        drDoc = dr;
                                    }
                                }
                            }
                            if (m_ActiveDoc == string.Empty)
                            {
                                // Reaching this point means no link is at 1800 or at 1000 and
                                // below, so the task's first link is opened. drDoc stays null
                                // here, so no status changes.
                                m_ActiveTask = long.Parse(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID").ToString());
                                // Select(...)[0] throws when the task has no linked document. The
                                // outer catch then shows the error, before anything is saved.
                                m_ActiveDoc = DS_Job.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask))[0]["Document_ID"].ToString();
                            }
                            if (drDoc != null)
                            {
                                // Only a link found by one of the two searches moves to 1000, on
                                // both the link row and its Document row.
                                drDoc["Status"] = 1000;
                                drDoc.EndEdit();
                                DS_Job.Document.Rows.Find(m_ActiveDoc)["Status"] = 1000;
                                LogStatusChange("Document", m_ActiveDoc, 1000);
                            }
                            BuildDocumentMenu(m_ActiveDoc);
                            xtraTabControl1.SelectedTabPageIndex = 1;
                            StepDoc(0);
                        }
                        else
                        {
                            BTN_Start.Buttons[0].Visible = false;
                            BTN_Start.Buttons[1].Visible = true;
                            BTN_Complete.Buttons[0].Visible = true;
                            BTN_Complete.Buttons[1].Visible = false;
                        }
                        break;
                    case 1: // Finish
                        // Finish takes the task from the focused grid row, not from the clicked
                        // cell's value.
                        DataRow drFocusedTask = DS_Job.Event_Task.Rows.Find(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID").ToString());
                        drFocusedTask["Status"] = 1800;
                        // m_ActiveDoc holds the document opened by an earlier Clock In, Continue
                        // or document button. A document already at 8900 or above keeps its
                        // status.
                        if (m_ActiveDoc != string.Empty)
                        {
                            DataRow dr = DS_Job.Tables["Document"].Rows.Find(m_ActiveDoc);
                            if (int.Parse(dr["Status"].ToString()) < 8900)
                            {
                                LogStatusChange("Document", m_ActiveDoc, 1800);
                                dr["Status"] = 1800;
                                dr.EndEdit();
                            }
                        }
                        // The event is set to 1800 whatever the states of its other tasks.
                        DS_Job.Tables["Event"].Rows.Find(drFocusedTask["Event_ID"])["Status"] = 1800;
                        DS_Job.Tables["Event"].Rows.Find(drFocusedTask["Event_ID"]).EndEdit();
                        LogStatusChange("Event", drFocusedTask["Event_ID"].ToString(), 1800);
                        break;
                }
                // All three adapters are saved after either button. Event_Task_Stock and the
                // task-document links are then emptied and filled again from the store.
                DA_Event.Update(DS_Job);
                DA_Tasks.Update(DS_Job);
                DA_Document.Update(DS_Job);
                DS_Job.Event_Task_Stock.Clear();
                DA_Tasks.Fill(DS_Job);
                DS_Job.Event_Task_Document.Clear();
                DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred clocking in or finishing the task\r\nError: {0}", ex.Message), "Task Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tag 0 completes the task at 8900 and saves it at once. Tag 1 reopens one of the task's
        /// documents, using the same choice as Clock In, but changes no statuses and saves nothing.
        /// </summary>
        private void BTN_Complete_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The Tag must hold an integer. A missing or non-numeric Tag throws, and the
                // error is shown.
                switch (int.Parse(e.Button.Tag.ToString()))
                {
                    case 0:
                        DataRow dr = DS_Job.Event_Task.Rows.Find(((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString()));
                        dr["Status"] = 8900;
                        dr.EndEdit();
                        DA_Tasks.Update(DS_Job);
                        LogStatusChange("Task", dr["ID"].ToString(), 8900);
                        break;
                    case 1:
                        // The task key comes from the cell's EditValue, while the event is read
                        // from the grid row found below. If no visible row matches, the previously
                        // focused row supplies the event.
                        m_ActiveTask = long.Parse(((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString()));
                        m_ActiveDoc = string.Empty;
                        for (int ix = 1; ix <= gridView1.RowCount; ix++)
                        {
                            if (long.Parse(gridView1.GetRowCellValue(gridView1.GetVisibleRowHandle(ix - 1), "ID").ToString()) == m_ActiveTask)
                                gridView1.FocusedRowHandle = gridView1.GetVisibleRowHandle(ix - 1);
                        }
                        m_ActiveEvent = long.Parse(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "Event_ID").ToString());
                        gridView1.RefreshRow(gridView1.FocusedRowHandle);
                        gridView1.ExpandMasterRow(gridView1.FocusedRowHandle);
                        if (gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) != null)
                        {
                            // Same order as Clock In: the first link at 1800, then the first at
                            // 1000 or below, then the task's first link.
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow dr1 in DS_Job.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(dr1["Task_ID"].ToString()) && int.Parse(dr1["Status"].ToString()) == 1800)
                                    {
                                        m_ActiveDoc = dr1["Document_ID"].ToString();
                                    }
                                }
                            }
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow dr1 in DS_Job.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(dr1["Task_ID"].ToString()) && int.Parse(dr1["Status"].ToString()) <= 1000)
                                    {
                                        m_ActiveDoc = dr1["Document_ID"].ToString();
                                    }
                                }
                            }
                            if (m_ActiveDoc == string.Empty)
                            {
                                m_ActiveTask = long.Parse(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID").ToString());
                                m_ActiveDoc = DS_Job.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask))[0]["Document_ID"].ToString();
                            }
                            BuildDocumentMenu(m_ActiveDoc);
                            xtraTabControl1.SelectedTabPageIndex = 1;
                            StepDoc(0);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred completing or continuing the task\r\nError: {0}", ex.Message), "Task Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces any open detail with the focused task's relation at index 1.
        /// </summary>
        private void repositoryItemHyperLinkEdit12_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                gridView1.CollapseAllDetails();
                gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 1);
            }
            catch { }
        }

        /// <summary>
        /// Shows relation 0 with rows at 8900 and above hidden. If the detail isn't a GridView, the
        /// cast gives null and the exception is swallowed.
        /// </summary>
        private void repositoryItemHyperLinkEdit13_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                gridView1.CollapseAllDetails();
                gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 0);
                (gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) as DevExpress.XtraGrid.Views.Grid.GridView).ActiveFilterString = "Status < 8900";
            }
            catch { }
        }

        /// <summary>
        /// Shows relation 0 with its filter cleared, so every document row appears, including those
        /// at 8900.
        /// </summary>
        private void repositoryItemHyperLinkEdit15_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            try
            {
                gridView1.CollapseAllDetails();
                gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 0);
                (gridView1.GetDetailView(gridView1.FocusedRowHandle, 0) as DevExpress.XtraGrid.Views.Grid.GridView).ActiveFilterString = "";
            }
            catch { }
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens FRM_AddParts for the task in the clicked cell and refills the tables DA_Tasks
        /// fills only when the dialog returns OK. The finally block closes and disposes the form
        /// whether the dialog succeeded or threw.
        /// </summary>
        private void BTN_Parts_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            FRM_AddParts F = null;
            try
            {
                F = new FRM_AddParts(long.Parse(DS_Job.Event_Task.Rows.Find(((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString()))["ID"].ToString()));
                if (F.ShowDialog() == DialogResult.OK)
                {
                    DA_Tasks.Fill(DS_Job);
                }
            }
            catch (Exception) { MessageBox.Show("An error occurred adding parts\r\nError: ", "Parts", MessageBoxButtons.OK, MessageBoxIcon.Stop); }
            finally
            {
                if (F != null)
                {
                    F.Close();
                    F.Dispose();
                }
            }
        }

        private void gridView11_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
        }

        /// <summary>
        /// Sets the shared BTN_DOC template from each drawn Status cell: 1 or 1800 shows button 0,
        /// 1000 shows button 1, and anything else shows button 2. A non-numeric cell throws and is
        /// ignored.
        /// </summary>
        private void gridView4_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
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
            catch { }
        }

        /// <summary>
        /// Each document button cell gets its own copy of BTN_DOC with the buttons of its row's
        /// Status, as gridView4_CustomDrawCell sets them, so an editor opened on the cell keeps that
        /// row's buttons and not those of the row drawn last.
        /// </summary>
        private void gridView4_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                if (e.Column.Name.ToUpper() == "DOC")
                {
                    int Status = int.Parse((sender as DevExpress.XtraGrid.Views.Grid.GridView).GetRowCellValue(e.RowHandle, "Status").ToString());
                    DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit t = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)BTN_DOC.Clone();
                    t.Buttons[0].Visible = Status == 1 || Status == 1800;
                    t.Buttons[1].Visible = Status == 1000;
                    // Button 2 is the fallback; for example, Status 8900 shows only button 2.
                    t.Buttons[2].Visible = !t.Buttons[0].Visible && !t.Buttons[1].Visible;
                    e.RepositoryItem = t;
                }
            }
            catch { }
        }

        /// <summary>
        /// Acts by Tag on the document whose key is the editor's Text and on the task at master row
        /// t_ActiveRow. Tag 1 sets the document and task to 1000 and opens the document, Tag 2 sets
        /// both to 1800, and Tag 3 opens the document unchanged. An unknown document key does
        /// nothing.
        /// </summary>
        private void BTN_DOC_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DataRow drDoc = DS_Job.Tables["Document"].Rows.Find((sender as DevExpress.XtraEditors.ButtonEdit).Text);
                DataRow dr = gridView1.GetDataRow(t_ActiveRow);
                if (drDoc != null)
                {
                    m_ActiveDoc = drDoc["ID"].ToString();
                    m_ActiveTask = long.Parse(dr["ID"].ToString());
                    m_ActiveEvent = long.Parse(dr["Event_ID"].ToString());
                    switch (int.Parse(e.Button.Tag.ToString()))
                    {
                        case 1:
                            drDoc["Status"] = 1000;
                            dr["Status"] = 1000;
                            BuildDocumentMenu(m_ActiveDoc);
                            xtraTabControl1.SelectedTabPageIndex = 1;
                            LogStatusChange("Task", m_ActiveTask.ToString(), 1000);
                            LogStatusChange("Document", m_ActiveDoc, 1000);
                            StepDoc(0);
                            break;
                        case 2:
                            drDoc["Status"] = 1800;
                            dr["Status"] = 1800;
                            LogStatusChange("Document", m_ActiveDoc, 1800);
                            LogStatusChange("Task", dr["ID"].ToString(), 1800);
                            break;
                        case 3:
                            BuildDocumentMenu(m_ActiveDoc);
                            xtraTabControl1.SelectedTabPageIndex = 1;
                            StepDoc(0);
                            break;
                    }
                    drDoc.EndEdit();
                    dr.EndEdit();
                    // The event takes the document's status after the switch. With Tag 3 that
                    // status is unchanged, so a document at 8900 sets and logs the event at 8900.
                    // short.Parse requires the status to fit an Int16.
                    DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent)["Status"] = drDoc["Status"];
                    DS_Job.Tables["Event"].Rows.Find(m_ActiveEvent).EndEdit();
                    LogStatusChange("Event", m_ActiveEvent.ToString(), short.Parse(drDoc["Status"].ToString()));
                    DA_Document.Update(DS_Job);
                    DA_Tasks.Update(DS_Job);
                    DA_Event.Update(DS_Job);
                    // The document rows under the task read the saved status back.
                    DS_Job.Event_Task_Document.Clear();
                    DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred changing the document\r\nError: {0}", ex.Message), "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gridView4_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // This keeps the master grid's focus on the master row of the focused document row.
            gridView1.FocusedRowHandle = (sender as DevExpress.XtraGrid.Views.Grid.GridView).SourceRowHandle;
        }

        /// <summary>
        /// Loads one document's sections and attributes into DS_Job and builds one push button per
        /// section, with the section name as both caption and Tag; StepDoc filters gridView3 on
        /// that Tag. Fill adds to existing rows, so the clears keep out the previous document's
        /// rows. m_Step is reset to 1 and the first button is checked, which StepDoc(0) then reads.
        /// Any exception calls Utils.LaunchRepair.
        /// </summary>
        void BuildDocumentMenu(string DocumentID)
        {
            try
            {
                DS_Job.Document_Section.Clear();
                DS_Job.Document_Attribute.Clear();
                windowsUIButtonPanel1.Buttons.Clear();

                m_Step = 1;
                DA_Sections.SelectCommand.Parameters["Document_ID"].Value = DocumentID;
                DA_Sections.Fill(DS_Job, "Document_Section");
                DA_Document_Attributes.SelectCommand.Parameters["Document_ID"].Value = DocumentID;
                DA_Document_Attributes.Fill(DS_Job);
                foreach (DataRow dr in DS_Job.Document_Section.Rows)
                {
                    DevExpress.XtraBars.Docking2010.WindowsUIButton b = new DevExpress.XtraBars.Docking2010.WindowsUIButton(dr["Section_Name"].ToString(), DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton);
                    b.Tag = dr["Section_Name"].ToString();
                    windowsUIButtonPanel1.Buttons.Add(b);
                }
                windowsUIButtonPanel1.Buttons[0].Properties.Checked = true;
            }
            catch
            {
                Utils.LaunchRepair();
            }
        }

        /// <summary>
        /// Saves pending attribute edits, then moves to a section and redraws it. Step 0 keeps the
        /// checked button's section. A step from 1 to the button count moves there if Validate()
        /// returns true. Any other value keeps m_Step and only refreshes the view. It then sets the
        /// navigation buttons, filters gridView3 to the section of the active document and loads
        /// that section's images.
        /// </summary>
        void StepDoc(int step)
        {
            try
            {
                // UpdateCurrentRow commits the open editor's value to the row before
                // DA_Document_Attributes.Update, so an edit still in progress is saved as well.
                gridView3.UpdateCurrentRow();
                DA_Document_Attributes.Update(DS_Job);
                if (step == 0)
                {
                    // m_Step becomes the 1-based index of the first checked button. If the first
                    // button is checked the loop doesn't run, and m_Step keeps its value, which is
                    // 1 after BuildDocumentMenu. Example: three sections with the third checked
                    // give m_Step 3. With none checked, the index runs past the end and the error
                    // message shows.
                    int ix = 1;
                    while (!windowsUIButtonPanel1.Buttons[ix - 1].Properties.Checked)
                    {
                        m_Step = ix + 1;
                        ix++;
                    }
                }
                else
                {
                    if (step > 0 && step <= windowsUIButtonPanel1.Buttons.Count && Validate())
                    {
                        for (int ix = 1; ix <= windowsUIButtonPanel1.Buttons.Count; ix++)
                        {
                            if (ix != step)
                            {
                                windowsUIButtonPanel1.Buttons[ix - 1].Properties.Checked = false;
                            }
                        }
                        m_Step = step;
                        windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Checked = true;
                    }
                }
                // Previous is hidden on the first section and next on the last, and simpleButton9
                // shows only on the last. Its text is Next when the task has rows in
                // Event_Task_Stock, otherwise Finish.
                simpleButton12.Visible = m_Step != 1;
                simpleButton11.Visible = m_Step != windowsUIButtonPanel1.Buttons.Count;
                simpleButton9.Visible = !simpleButton11.Visible;

                if (DS_Job.Event_Task_Stock.Select(string.Format("Task_ID = {0}", m_ActiveTask)).Count() > 0)
                {
                    simpleButton9.Text = "Next";
                }
                else
                {
                    simpleButton9.Text = "Finish";
                }

                gridView3.BeginDataUpdate();
                // Matches the section name against the current button's Tag and the document
                // against m_ActiveDoc, so only the open document's attributes for this section
                // show.
                gridView3.ActiveFilterString = string.Format("Section_Name=='{0}' && Document_ID=='{1}'", windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Tag, m_ActiveDoc);
                gridView3.ViewCaption = windowsUIButtonPanel1.Buttons[m_Step - 1].Properties.Caption;
                gridView3.ActiveFilterEnabled = true;
                gridView3.Focus();
                // Images and GSig items are rebuilt for each section. A row with DataType 999
                // names the file {Value}.jpg in the ImageDirectory domain data. Each file loads
                // once, keyed by Value, and missing files are skipped. Its GSig item points at the
                // index just added, so the first image loaded gets index 0.
                imageList1.Images.Clear();
                GSig.Items.Clear();
                for (int ix = 1; ix <= gridView3.RowCount; ix++)
                {
                    DataRow dr = gridView3.GetDataRow(gridView3.GetVisibleRowHandle(ix - 1));
                    if (dr["DataType"].ToString() == "999")
                    {
                        if (dr["Value"].ToString() != string.Empty)
                        {
                            if (!imageList1.Images.ContainsKey(dr["Value"].ToString()))
                            {
                                if (File.Exists(string.Format("{0}\\{1}.jpg", AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["Value"])))
                                {
                                    imageList1.Images.Add(dr["Value"].ToString(), new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("ImageDirectory"), dr["Value"] + ".jpg")));
                                    DevExpress.XtraEditors.Controls.ImageComboBoxItem IC = new DevExpress.XtraEditors.Controls.ImageComboBoxItem() { Value = dr["Value"], ImageIndex = imageList1.Images.Count - 1 };
                                    GSig.Items.Add(IC);
                                }
                            }
                        }
                    }
                }

                gridView3.EndDataUpdate();
                // Focus moves to the first row of the new section.
                gridView3.FocusedRowHandle = gridView3.GetRowHandle(0);
            }
            catch (Exception) { MessageBox.Show("An error occurred navigating through the document\r\nError: ", "Document Error", MessageBoxButtons.OK, MessageBoxIcon.Stop); }
        }

        /// <summary>
        /// Checks only the button whose Tag matches the clicked one and moves to that section.
        /// SelIndex is the matching button's 1-based index.
        /// </summary>
        private void windowsUIButtonPanel1_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            try
            {
                int SelIndex = 0;
                for (int ix = 1; ix <= windowsUIButtonPanel1.Buttons.Count; ix++)
                {
                    if (windowsUIButtonPanel1.Buttons[ix - 1].Properties.Tag == e.Button.Properties.Tag)
                    {
                        windowsUIButtonPanel1.Buttons[ix - 1].Properties.Checked = true;
                        SelIndex = ix;
                    }
                    else
                    {
                        windowsUIButtonPanel1.Buttons[ix - 1].Properties.Checked = false;
                    }
                }
                StepDoc(SelIndex);
            }
            catch { }
        }

        /// <summary>
        /// From section 1 this calls StepDoc(0), which stays on the checked section; the button is
        /// hidden there anyway.
        /// </summary>
        private void simpleButton12_Click(object sender, EventArgs e)
        {
            StepDoc(m_Step - 1);
        }

        /// <summary>
        /// Past the last section the step is out of range, so StepDoc only saves and redraws.
        /// </summary>
        private void simpleButton11_Click(object sender, EventArgs e)
        {
            StepDoc(m_Step + 1);
        }
    }
}
