/*
 * Loads one service event into the DS_Event and DS_History datasets and runs the task workflow
 * shown in gridView1. ShowModule must run first: it fills the tables and stores the event ID in
 * m_Event, and the tab, report and task handlers all read the first Event row it leaves behind.
 * Task rows move between status values through the start/pause and complete/continue button
 * editors, whose visible buttons are chosen per row from those same values; the handlers that
 * change a status write it back through the data adapters. The start and continue handlers share
 * the chosen task and document through m_ActiveTask and m_ActiveDoc. While the first tab is shown,
 * a timer refills tasks and documents, and a Crystal report of the event can be built once every
 * document has reached the approval status.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;

namespace RalvaLio
{
    public partial class EventViewer : RalvaLio.BaseModule
    {
        #region "Private Variable"

        private int m_Step = 1;
        /// <summary>
        /// ID of the document opened for the active task, taken as text from the document row's ID
        /// column. The start, pause and continue handlers treat an empty string as "none chosen
        /// yet".
        /// </summary>
        private string m_ActiveDoc = string.Empty;
        /// <summary>
        /// Handle of the last master row expanded in gridView1; it stays -1 until a row is
        /// expanded.
        /// </summary>
        private int t_ActiveRow = -1;

        #endregion

        public EventViewer()
        {
            InitializeComponent();

            // Puts the six image buttons into MachineImages in this order.
            MachineImages = new SimpleButton[] {
                                    Left, Right, Front, Rear, SerialPlate, Overview };

            splitContainerControl1.Collapsed = true;
        }

        #region "Extra Functions"

        /// <summary>
        /// The item's ToString must parse as a long, because it becomes m_Event; the item itself is
        /// also the parameter value for every event query. Any failure ends in Utils.LaunchRepair
        /// with the tables only partly filled. Failures include a non-numeric item, a failed query,
        /// or an ID with no Event row, where Rows[0] throws.
        /// </summary>
        public override void ShowModule(object item)
        {
            try
            {
                DS_Event.Clear();

                //====================================
                //Fill tables that are always needed
                //====================================
                DA_TaskStatus.Fill(DS_Event);
                DA_DocStatus.Fill(DS_Event);

                // m_Event is read later by the planning dialog and by the report selection
                // formula.
                m_Event = long.Parse(item.ToString());
                //==================================================
                //Change Parameters in the Datasets
                //==================================================
                DA_Event.SelectCommand.Parameters["ID"].Value = item;
                // The same event ID filters tasks, documents, stock and DA_KB rows.
                DA_Event_Task.SelectCommand.Parameters["Event_ID"].Value = item;
                DA_Document.SelectCommand.Parameters["Event_ID"].Value = item;
                DA_Stock.SelectCommand.Parameters["Event_ID"].Value = item;
                DA_KB.SelectCommand.Parameters["Event_ID"].Value = item;

                //==================================================
                //Fill the DataTables
                //==================================================
                DA_Event.Fill(DS_Event);
                DA_Event_Task.Fill(DS_Event);
                DA_Document.Fill(DS_Event);
                DA_Lookup.Fill(DS_Event);
                DA_Event_Type.Fill(DS_Event);
                DA_Event_Status.Fill(DS_Event);
                DA_TaskList.Fill(DS_Event);
                DA_Stock.Fill(DS_Event);
                DA_KB.Fill(DS_Event);
                //====================================
                //EQUIPMENT
                //====================================
                DA_Equipment.SelectCommand.Parameters["ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                DA_Config.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                DA_Hist_Job.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                DA_Hist_Event.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];

                DA_Image.SelectCommand.Parameters["Equipment_ID"].Value = DS_Event.Event.Rows[0]["Equipment_ID"];
                DA_Image.Fill(DS_Event);

                DA_Equipment.Fill(DS_Event);
                DA_Config.Fill(DS_Event);

                // History rows go into DS_History, a separate dataset from DS_Event.
                DA_Hist_Job.Fill(DS_History);
                DA_Hist_Event.Fill(DS_History);
                DA_Job_Status.Fill(DS_History);

                DA_StockList.Fill(DS_Event);
                DA_Model.Fill(DS_Event);
                //---------------------------
                xtraTabControl1.SelectedTabPageIndex = 0;
                // With the headers hidden, pages change by setting SelectedTabPageIndex, as the
                // button handlers below do.
                xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
                xtraTabControl3.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;

                // 8900 is the status simpleButton21_Click writes for the event. An event at or
                // above it shows image 1 on that button and any lower status shows image 0. The
                // same check runs again on every tab change.
                if (int.Parse(DS_Event.Event.Rows[0]["Status"].ToString()) >= 8900)
                {
                    simpleButton21.ImageIndex = 1;
                }
                else {
                    simpleButton21.ImageIndex = 0;
                }
            }
            catch
            {
                Utils.LaunchRepair();
            }
        }

        /// <summary>
        /// Zoom percentages for the report viewer; t_zoomindex 4 selects 125, and the report button
        /// resets it to 3, which is 100.
        /// </summary>
        private int[] t_zoom = new int[] { 25, 50, 75, 100, 125, 200, 400 };
        private int t_zoomindex = 4;


        /// <summary>
        /// Returns false if any fully visible row marked Required has a DBNull Value. Each such row
        /// is focused and flagged, so focus ends on the last failing row. Required must hold text
        /// that bool.Parse accepts, such as "True" or "False"; otherwise the parse throws out of
        /// this method.
        /// </summary>
        private bool Validate()
        {
            bool returnvalue = true;

            for (int i = 0; i < gridView3.RowCount; i++)
            {
                // Only rows that IsRowVisible reports as fully Visible are checked; rows reported
                // as partly shown or hidden are skipped.
                if (gridView3.IsRowVisible(i) == RowVisibleState.Visible && bool.Parse(gridView3.GetRowCellValue(i, "Required").ToString()))
                {
                    if (gridView3.GetRowCellValue(i, "Value") == DBNull.Value)
                    {
                        returnvalue = false;
                        // SetColumnError applies to the focused row, so the failing row has to be
                        // focused before the error is set.
                        gridView3.FocusedRowHandle = i;
                        gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
                        gridView3.InvalidateRowCell(i, gridView3.Columns["Value"]);
                    }
                }
            } //for

            return returnvalue;
        }

        /// <summary>
        /// The extensions are upper case because DownloadFile upper-cases the extension before
        /// comparing, so ".pdf" and ".PDF" both match.
        /// </summary>
        private string[] Excel = { ".XLS", ".XLSX", ".XLSB" };
        private string[] Pdf = { ".PDF" };
        private string[] Word = { ".RTF", ".DOCX", ".DOC", ".ODT", ".TXT", ".EPUB" };

        /// <summary>
        /// Places a copy of Source in the folder named by the AppDomain data "TempDirectory",
        /// keeping only its file name. Returns true when that file exists afterwards. A file
        /// already there with the same name is reused and not fetched again, so two sources with
        /// the same file name share one copy. Errors are swallowed, and the result depends only on
        /// whether Dest exists.
        /// </summary>
        private bool DownloadFile(string Source,out string Dest)
        {
            bool returnvalue = false;
            Dest = string.Empty;

            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.GetData("TempDirectory").ToString()))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.GetData("TempDirectory").ToString());
                }

                // Any source containing "http" in any letter case is treated as a URL; every other
                // source is treated as a file path.
                if (Source.ToUpper().Contains("HTTP"))
                {
                    string[] temp = Source.Split(new Char[] { '/' });

                    if (Pdf.Contains(Path.GetExtension(temp[temp.Length - 1]).ToUpper()) || 
                        Word.Contains(Path.GetExtension(temp[temp.Length - 1]).ToUpper()) ||
                        Excel.Contains(Path.GetExtension(temp[temp.Length - 1]).ToUpper()))
                    {
                        Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(temp[temp.Length - 1]));
                        //========================
                        //is the file downloaded
                        //========================
                        if (!File.Exists(Dest))
                        {
                            //------------------
                            // Download File
                            //------------------
                            System.Net.WebClient Download = new System.Net.WebClient();

                            // The panel is shown before the synchronous WebClient.DownloadFile
                            // call, which blocks this thread until the transfer ends.
                            progressPanel2.Visible = true;

                            Download.DownloadFile(Source, Dest);
                            Download.Dispose();
                        }
                        //-----------------
                    } // if supported filetype
                }
                else
                {
                    // No extension check applies on this branch, so local files of any type are
                    // copied.
                    Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(Source));
                    if (!File.Exists(Dest))
                    {
                        File.Copy(Source, Dest, true);
                    }
                } // if source is external
            }
            catch
            {

            }
            finally
            {
                // Dest is empty only when a URL had an unsupported extension. In every other case
                // the result is whether the file is on disk now, even if the copy or download
                // threw.
                if (Dest != string.Empty)
                {
                    returnvalue = File.Exists(Dest);
                }
            }

            return returnvalue;
        }

        #endregion

        #region "Toolbar Commands"

        /// <summary>
        /// Each page change stops timer1 and timer2. timer3, which refills tasks and documents,
        /// runs only while page 0 is selected, and the TRACKUNIT page turns timer1 back on.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            timer1.Enabled = false;
            timer2.Enabled = false;
            timer3.Enabled = (xtraTabControl1.SelectedTabPageIndex == 0);

            // Relies on ShowModule having already filled the Event row; there is no catch in this
            // handler.
            if(int.Parse(DS_Event.Event.Rows[0]["Status"].ToString()) >= 8900)
            {
                simpleButton21.ImageIndex = 1;
            }
            else
            {
                simpleButton21.ImageIndex = 0;
            }

            // Page names are compared in upper case, so a designer name of any letter case
            // matches.
            switch(e.Page.Name.ToUpper())
            {
                case "DOCUMENT":
                    gridView1.Focus();
                    // GetRowHandle(0) is the handle of the first data row, so the document grid
                    // opens focused on its first row.
                    gridView1.FocusedRowHandle = gridView1.GetRowHandle(0);
                    break;

                case "IMAGES":
                    // The equipment's Model text is the key used to search System_Model. Find
                    // returns null when no model matches, and then no picture is loaded.
                    DataRow tRowImage = this.DS_Event.System_Model.Rows.Find(this.DS_Event.Equipment.Rows[0]["Model"].ToString());
                    if (tRowImage != null)
                    {
                        string schematicPath;
                        // The path is BaseDirectory + "\schematic\" + the model's Schematic value.
                        // If that file is missing, the picture currently shown stays in place.
                        schematicPath = System.AppDomain.CurrentDomain.BaseDirectory;
                        schematicPath = schematicPath + "\\schematic\\";
                        schematicPath = schematicPath + tRowImage["Schematic"].ToString();

                        if (File.Exists(schematicPath))
                        {
                            // The picture is copied, so the file is closed again at once.
                            using (FileStream stream = new FileStream(schematicPath, FileMode.Open, FileAccess.Read))
                            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                            {
                                pictureEdit1.Image = new Bitmap(image);
                            }
                        }
                    }
                    break;

                case "TRACKUNIT":
                    timer1.Enabled = true;
                    // Track User defaults to false and is read from settings.config in AppPath
                    // only when that file exists.
                    checkEdit1.EditValue = false;

                    if (File.Exists(string.Format("{0}\\settings.config", System.AppDomain.CurrentDomain.GetData("AppPath"))))
                    {
                        Settings set = new Settings(string.Format("{0}\\settings.config",System.AppDomain.CurrentDomain.GetData("AppPath")));
                        checkEdit1.EditValue = set.GetBool("Track User");
                    }
                    break;
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Pages 4, 3 and 0 here, and pages 5, 6 and 7 further down, are reached only through
            // these buttons, since the tab headers are hidden.
            xtraTabControl1.SelectedTabPageIndex = 4;
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 3;
        }

        private void simpleButton8_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 0;
        }

        private void simpleButton22_Click(object sender, EventArgs e)
        {
            try
            {
                // service.config is read from the application base directory, and its "Report
                // Server" entry is checked with CheckServer and a 1000 argument before anything
                // else runs.
                Settings s = new Settings(string.Format("{0}service.config", System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

                if (Utils.CheckServer(s.GetString("Report Server"), 1000))
                {
                    bool allApproved = true;

                    // Every row in Event_Task_Document must have Status 8999 or more; one lower
                    // row blocks the report with the message below. When there are no document
                    // rows, allApproved stays true.
                    foreach (DataRow r in this.DS_Event.Event_Task_Document.Rows)
                    {
                        if (int.Parse(r["Status"].ToString()) < 8999)
                        {
                            allApproved = false;
                        }
                    }

                    if (allApproved)
                    {
                        // Index 3 of t_zoom is 100, so each newly built report opens at 100
                        // percent.
                        t_zoomindex = 3;
                        crystalReportViewer1.Zoom(t_zoom[t_zoomindex]);
                        xtraTabControl1.SelectedTabPageIndex = 10;

                        // Refreshing paints the report page before the load and RefreshReport
                        // below block the UI thread.
                        xtraTabControl1.Refresh();
                        crystalReportViewer1.ShowProgressAnimation(true);

                        ReportDocument rdoc = new ReportDocument();

                        rdoc.Load(string.Format("{0}\\PDI-Report.rpt", AppDomain.CurrentDomain.GetData("ReportDirectory")));

                        //=============================
                        // Set Image folder path
                        //=============================
                        rdoc.SetParameterValue("ImagePath", string.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory")));

                        /* ================================================================
                         * Update table login information
                         * ============================================================= */

                        foreach (CrystalDecisions.CrystalReports.Engine.Table t in rdoc.Database.Tables)
                        {

                            // ServerName is written back unchanged, so the server stored in the
                            // report file is kept. The database name, user and password are
                            // replaced for each table.
                            t.LogOnInfo.ConnectionInfo.ServerName = t.LogOnInfo.ConnectionInfo.ServerName;
                            t.LogOnInfo.ConnectionInfo.DatabaseName = "GSM";
                            t.LogOnInfo.ConnectionInfo.UserID = "<db-user>";
                            t.LogOnInfo.ConnectionInfo.Password = "<db-password>";
                        }

                        foreach (ReportDocument rd in rdoc.Subreports)
                        {
                            //=============================
                            // Set Image folder path
                            //=============================
                            rdoc.SetParameterValue("ImagePath", string.Format("{0}\\", AppDomain.CurrentDomain.GetData("ImageDirectory")), rd.Name);

                            //=============================
                            // Update login information
                            //=============================
                            foreach (CrystalDecisions.CrystalReports.Engine.Table t in rd.Database.Tables)
                            {
                                t.LogOnInfo.ConnectionInfo.ServerName = t.LogOnInfo.ConnectionInfo.ServerName;
                                t.LogOnInfo.ConnectionInfo.DatabaseName = "GSM";
                                t.LogOnInfo.ConnectionInfo.UserID = "<db-user>";
                                t.LogOnInfo.ConnectionInfo.Password = "<db-password>";
                            }
                        }

                        // The report shown before is closed and let go as the new one replaces it.
                        (crystalReportViewer1.ReportSource as ReportDocument)?.Dispose();
                        crystalReportViewer1.ReportSource = rdoc;

                        // The viewer's own logon entries get the same database, user and password
                        // as the report tables.
                        foreach (CrystalDecisions.Shared.TableLogOnInfo ti in crystalReportViewer1.LogOnInfo)
                        {
                            ti.ConnectionInfo.ServerName = ti.ConnectionInfo.ServerName;
                            ti.ConnectionInfo.DatabaseName = "GSM";
                            ti.ConnectionInfo.UserID = "<db-user>";
                            ti.ConnectionInfo.Password = "<db-password>";
                        }

                        // In string.Format, doubled braces produce literal braces, so with m_Event
                        // 4711 the formula reads "{Event.ID}=4711", limiting the report to this
                        // event.
                        crystalReportViewer1.SelectionFormula = string.Format("{{Event.ID}}={0}", m_Event);

                        crystalReportViewer1.RefreshReport();

                        //Hide animation
                        crystalReportViewer1.ShowProgressAnimation(false);
                    }
                    else
                    {
                        MessageBox.Show("Some of the documents have not yet been sent to the server, please complete all documents and check they are at approval status before attempting to print", "Report Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Unable to connect to the report server, please check your internet connection", "Report Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any failure from the config read, the server check or the report load ends here,
                // with the animation hidden.
                crystalReportViewer1.ShowProgressAnimation(false);
                MessageBox.Show("An error occurred loading the report\r\nError: " + ex.Message, "Report Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void simpleButton14_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 5;
        }

        private void simpleButton13_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 6;
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex = 7;
        }

        /// <summary>
        /// Opens the planning dialog for m_Event. Only when it returns OK are tasks, documents and
        /// stock refilled, so the grid shows what was planned. Dialog errors are ignored, and the
        /// form is disposed in finally in every case.
        /// </summary>
        private void simpleButton15_Click(object sender, EventArgs e)
        {
            FRM_EPDI_SetPlanning frm = null;

            try
            {
                frm = new FRM_EPDI_SetPlanning(m_Event);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    DA_Event_Task.Fill(DS_Event);
                    DA_Document.Fill(DS_Event);
                    DA_Stock.Fill(DS_Event);
                }
            }
            catch
            {

            }
            finally
            {
                if (frm != null)
                {
                    frm.Dispose();
                    frm = null;
                }
            }
        }

        /// <summary>
        /// After confirmation, the event status becomes 8900, the value ShowModule checks to pick
        /// the button image. Event, document attributes, documents, tasks and stock are then
        /// written back. This handler has no catch, so an exception from any Update leaves it
        /// before the tile is activated.
        /// </summary>
        private void simpleButton21_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("This will complete the job are you sure you wish to Continue", "Complete Job", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                DS_Event.Event.Rows[0]["Status"] = 8900;
                DS_Event.Event.Rows[0].EndEdit();

                DA_Event.Update(DS_Event);
                DA_Document_Attributes.Update(DS_Event);
                DA_Document.Update(DS_Event);
                DA_Event_Task.Update(DS_Event);

                DA_Event.Update(DS_Event);
                DA_Stock.Update(DS_Event);

                // The document from CreateTile is activated, then the viewer moves to the parent
                // of its active content container.
                M_Viewer.ActivateDocument(CreateTile());
                M_Viewer.ActivateContainer(M_Viewer.ActiveContentContainer.Parent);
            }
        }
        #endregion

        #region "Timed Events"

        /// <summary>
        /// Refills tasks and documents on each tick while page 0 is shown, so the grid reflects
        /// changes stored elsewhere. A failed refill is ignored and the old rows stay. GC.Collect
        /// runs after every tick, whether or not the fill succeeded.
        /// </summary>
        private void timer3_Tick(object sender, EventArgs e)
        {
            try
            {
                DA_Event_Task.Fill(DS_Event);
                DA_Document.Fill(DS_Event);
            }
            catch (Exception)
            {

            }
            finally
            {
                GC.Collect();
            }
        }
        
        #endregion

        #region "Document Functions"

        private void gridView1_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            t_ActiveRow = e.RowHandle;
        }

        /// <summary>
        /// The grid calls this for each cell that needs an editor. For COLSTART and COLCOMPLETE, it
        /// sets button visibility on the shared template and then hands the row a clone. Each row
        /// therefore keeps its own button set, and the template is reset for the next row. Errors
        /// are ignored, leaving the column's default editor.
        /// </summary>
        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            try
            {
                if(e.Column.Name.ToUpper() == "COLSTART")
                {
                    DataRow r = this.gridView1.GetDataRow(e.RowHandle);

                    BTN_Start.Buttons[0].Visible = false;
                    BTN_Start.Buttons[1].Visible = false;

                    // Statuses 1, 29, 100 and 1800 show button 0, which BTN_Start_ButtonClick
                    // treats as start and sets to 1000. Status 1000 shows button 1, which sets
                    // 1800. Any other status shows neither button.
                    switch (int.Parse(r["Status"].ToString()))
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
                        default:
                            break;
                    }

                    e.RepositoryItem = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)BTN_Start.Clone();
                }
                else if(e.Column.Name.ToUpper() == "COLCOMPLETE")
                {
                    DataRow r = this.gridView1.GetDataRow(e.RowHandle);

                    BTN_Complete.Buttons[0].Visible = false;
                    BTN_Complete.Buttons[1].Visible = false;

                    // Status 1000 shows button 0 only when the task has no document rows. Statuses
                    // 1, 29, 100 and 1800 show nothing. Any other status, such as 8900, shows
                    // button 1. BTN_Complete_ButtonClick dispatches on each button's Tag, not on
                    // this index.
                    switch (int.Parse(r["Status"].ToString()))
                    {
                        case 1:
                        case 29:
                        case 100:
                            break;
                        case 1000:
                            DataView dv = DS_Event.Tables["Event_Task_Document"].DefaultView;
                            // The filter is set on the table's shared DefaultView and is not reset
                            // here, so it stays applied for anything else reading that view.
                            // Example: task ID 12 gives "Task_ID = 12".
                            dv.RowFilter = "Task_ID = " + r["ID"];
                            
                            if (dv.Count == 0)
                            {
                                BTN_Complete.Buttons[0].Visible = true;
                                BTN_Complete.Buttons[1].Visible = false;
                            }
                            break;
                        case 1800:
                            break;
                        default:
                            BTN_Complete.Buttons[1].Visible = true;
                            break;
                    }

                    e.RepositoryItem = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)BTN_Complete.Clone();
                }
            }
            catch
            {

            }
            
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            this.gridView1.ExpandMasterRow(this.gridView1.FocusedRowHandle);
        }

        private void repositoryItemHyperLinkEdit12_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            gridView1.CollapseAllDetails();
            // Collapsing first leaves only one detail open; this link opens relation 1 of the
            // focused row.
            gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 1);
        }

        private void repositoryItemHyperLinkEdit13_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            gridView1.CollapseAllDetails();
            gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 0);
            ((DevExpress.XtraGrid.Views.Grid.GridView)gridView1.GetDetailView(gridView1.FocusedRowHandle, 0)).ActiveFilterString = "Status < 8900";
        }

        private void repositoryItemHyperLinkEdit15_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            gridView1.CollapseAllDetails();
            gridView1.ExpandMasterRow(gridView1.FocusedRowHandle, 0);
            ((DevExpress.XtraGrid.Views.Grid.GridView)gridView1.GetDetailView(gridView1.FocusedRowHandle, 0)).ActiveFilterString = "";
        }

        /// <summary>
        /// Dispatches on button index. Index 0 starts the task: task and event go to 1000, and a
        /// document of the task is opened. Index 1 pauses: task, event and the active document go
        /// to 1800, except a document already at 8900 or more. Both paths end by saving the event,
        /// task and document tables.
        /// </summary>
        private void BTN_Start_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                switch (e.Button.Index)
                {
                    case 0:
                        m_ActiveDoc = string.Empty;
                        // The clicked editor's EditValue holds the task key. When Find returns
                        // null, the next line throws and the catch shows the error box.
                        DataRow r = DS_Event.Event_Task.Rows.Find((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString());
                        r["Status"] = 1000;
                        r.EndEdit();

                        // m_ActiveTask is shared with the continue handler and with the document
                        // selection below.
                        m_ActiveTask = long.Parse(r["ID"].ToString());                        

                        DS_Event.Tables["Event"].Rows[0]["Status"] = 1000;
                        DS_Event.Tables["Event"].Rows[0].EndEdit();

                        // The loop visits visible indexes 0 to RowCount-1 through i-1 and focuses
                        // the row whose ID equals m_ActiveTask. With no match, focus stays where
                        // it was.
                        for (int i = 1; i <= gridView1.RowCount; i++)
                        {
                            if (long.Parse(gridView1.GetRowCellValue(gridView1.GetVisibleRowHandle(i - 1), "ID").ToString()) == m_ActiveTask)
                            {
                                gridView1.FocusedRowHandle = gridView1.GetVisibleRowHandle(i - 1);
                            }
                        }

                        this.gridView1.ExpandMasterRow(this.gridView1.FocusedRowHandle);

                        // A null detail view means the expanded row has no relation-0 detail, so
                        // the else branch runs instead of opening a document.
                        if (this.gridView1.GetDetailView(this.gridView1.FocusedRowHandle, 0) != null)
                        {
                            //==========================
                            //Find first task to Do
                            //==========================
                            if (m_ActiveDoc == string.Empty)
                            {
                                // First choice is the task's first document with status 1800 in
                                // table order. The m_ActiveDoc test keeps that first match,
                                // because the loop does not break.
                                foreach (DataRow r1 in DS_Event.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(r1["Task_ID"].ToString()) && int.Parse(r1["Status"].ToString()) == 1800)
                                    {
                                        m_ActiveDoc = r1["ID"].ToString();
                                    }
                                }//for
                            }
                            //==========================
                            //Find first started task to continue
                            //==========================
                            if (m_ActiveDoc == string.Empty)
                            {
                                // Second choice is the first document at 1000 or lower. Example:
                                // document statuses 8900, 500, 1800 pick the 1800 row in the first
                                // pass. Statuses 8900, 500 pick the 500 row here.
                                foreach (DataRow r1 in DS_Event.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(r1["Task_ID"].ToString()) && int.Parse(r1["Status"].ToString()) <= 1000)
                                    {
                                        m_ActiveDoc = r1["ID"].ToString();
                                    }
                                }//for
                            }
                            //-------------------------
                            //look up first document in task
                            //-------------------------
                            if (m_ActiveDoc == string.Empty)
                            {
                                // Last choice is the first document of the focused task, used when
                                // all documents are above 1000 and none is 1800. With no document
                                // rows, [0] throws and the catch reports it.
                                m_ActiveTask = long.Parse(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID").ToString());
                                //---------------------------
                                m_ActiveDoc = DS_Event.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask))[0]["ID"].ToString();
                            }
                            //-------------------------------------
                            // build the menu for this document
                            //-------------------------------------
                            BuildDocumentMenu(m_ActiveDoc);
                            //--------------------------
                            xtraTabControl1.SelectedTabPageIndex = 2;
                            // The menu is built for m_ActiveDoc before page 2 is shown and
                            // StepDoc(0) runs.
                            StepDoc(0);
                        }
                        else {
                            // These lines change only the shared templates. CustomRowCellEdit sets
                            // them again from the row status each time it builds an editor.
                            BTN_Start.Buttons[0].Visible = false;
                            BTN_Start.Buttons[1].Visible = true;
                            BTN_Complete.Buttons[0].Visible = true;
                            BTN_Complete.Buttons[1].Visible = false;
                        }

                        break;
                    case 1:
                        DataRow r3 = DS_Event.Event_Task.Rows.Find((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString());
                        // The task goes to 1800 even when no document is active.
                        r3["Status"] = 1800;

                        if (m_ActiveDoc != string.Empty)
                        {
                            DataRow r4 = DS_Event.Tables["Event_Task_Document"].Rows.Find(m_ActiveDoc);

                            // A document at 8900 or above keeps its status; a lower one is set to
                            // 1800.
                            if (int.Parse(r4["Status"].ToString()) < 8900)
                            {
                                r4["Status"] = 1800;
                            }
                            
                            r4.EndEdit();
                        }

                        DS_Event.Tables["Event"].Rows[0]["Status"] = 1800;
                        DS_Event.Tables["Event"].Rows[0].EndEdit();

                        break;
                    default:
                        break;
                }

                // Every path, including an unmatched index, reaches these saves; adapters with no
                // changed rows write nothing.
                DA_Event.Update(DS_Event);
                DA_Event_Task.Update(DS_Event);
                DA_Document.Update(DS_Event);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred starting or pausing the task\r\nError: " + ex.Message, "Tasks", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Dispatches on the button Tag parsed as an int, so a null or non-numeric Tag throws into
        /// the catch. Tag 0 sets the task to 8900, saves only the task table, then calls
        /// simpleButton7_Click with null arguments. Tag 1 reopens the task's documents without
        /// changing any status or saving.
        /// </summary>
        private void BTN_Complete_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                switch (int.Parse(e.Button.Tag.ToString()))
                {
                    case 0:
                        DataRow r = DS_Event.Event_Task.Rows.Find((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString());
                        r["Status"] = 8900;
                        r.EndEdit();
                        //-------------
                        DA_Event_Task.Update(DS_Event);
                        simpleButton7_Click(null, null);
                        //--------------
                        break;
                    case 1:
                        // Here EditValue is parsed directly as the task ID, whereas the start
                        // handler looks the task up with Rows.Find. If the value is not numeric,
                        // long.Parse throws and the catch ends the action with an error box.
                        m_ActiveTask = long.Parse((sender as DevExpress.XtraEditors.ButtonEdit).EditValue.ToString());
                        m_ActiveDoc = string.Empty;
                        //-------------------------
                        for (int i = 1; i <= gridView1.RowCount; i++)
                        {
                            // Focuses the visible row whose ID matches, with the same index scheme
                            // as in the start handler.
                            if (long.Parse(gridView1.GetRowCellValue(gridView1.GetVisibleRowHandle(i - 1), "ID").ToString()) == m_ActiveTask)
                            {
                                gridView1.FocusedRowHandle = gridView1.GetVisibleRowHandle(i - 1);
                            }
                        }
                        //-------------
                        gridView1.RefreshRow(gridView1.FocusedRowHandle);
                        gridView1.ExpandMasterRow(gridView1.FocusedRowHandle);
                        //-------------

                        if (this.gridView1.GetDetailView(this.gridView1.FocusedRowHandle, 0) != null)
                        {
                            //==========================
                            //Find first task to Do
                            //==========================
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow r2 in DS_Event.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(r2["Task_ID"].ToString()) && int.Parse(r2["Status"].ToString()) == 1800)
                                    {
                                        m_ActiveDoc = r2["ID"].ToString();
                                    }
                                }//for
                            }
                            //==========================
                            //Find first started task to continue
                            //==========================
                            if (m_ActiveDoc == string.Empty)
                            {
                                foreach (DataRow r2 in DS_Event.Tables["Event_Task_Document"].Rows)
                                {
                                    if (m_ActiveDoc == string.Empty && m_ActiveTask == long.Parse(r2["Task_ID"].ToString()) && int.Parse(r2["Status"].ToString()) <= 1000)
                                    {
                                        m_ActiveDoc = r2["ID"].ToString();
                                    }
                                }//for
                            }
                            //-------------------------
                            //look up first document in task
                            //-------------------------
                            if (m_ActiveDoc == string.Empty)
                            {
                                m_ActiveTask = long.Parse(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID").ToString());
                                //---------------------------
                                m_ActiveDoc = DS_Event.Tables["Event_Task_Document"].Select(string.Format("Task_ID={0}", m_ActiveTask))[0]["ID"].ToString();
                            }
                            //-------------------------------------
                            // build the menu for this document
                            //-------------------------------------
                            BuildDocumentMenu(m_ActiveDoc);
                            //--------------------------
                            xtraTabControl1.SelectedTabPageIndex = 2;
                            StepDoc(0);
                        }
                        break;
                    default:
                        break;
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred completing or continuing the task\r\nError: " + ex.Message, "Tasks", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
