using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using DevExpress.XtraBars.Docking2010;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    partial class EventGeneric
    {
        //====================================
        //Data
        //====================================
        private System.ComponentModel.IContainer components;
        private OleDbConnection DbConnection;
        private OleDbDataAdapter DA_Event, DA_Tasks, DA_Task, DA_Document, DA_Event_Task_Document, DA_Sections, DA_Document_Attributes;
        private OleDbDataAdapter DA_Document_Attribute_Image, DA_Image, DA_Lookup, DA_Hist_Job, DA_Hist_Issue;
        private DS_Job DS_Job;

        //====================================
        //State
        //====================================
        private string m_ActiveDoc = string.Empty;
        private long m_ActiveTask;
        private long m_ActiveEvent;
        private long m_Job;
        private int m_Step = 1;
        private int t_ActiveRow = -1;
        private int[] t_zoom = new int[] { 25, 50, 75, 100, 125, 200, 400 };
        private int t_zoomindex = 4;
        private string[] Excel = { ".XLS", ".XLSX", ".XLSB" };
        private string[] Pdf = { ".PDF" };
        private string[] Word = { ".RTF", ".DOCX", ".DOC", ".ODT", ".TXT", ".EPUB" };

        //====================================
        //Controls
        //====================================
        private XtraTabControl xtraTabControl1, xtraTabControl3;
        private GridControl gridControl9, gridControl4, gridControl11, gridControl12, gridControl13;
        private GridView gridView1, gridView3, gridView4, gridView11, gridView12, gridView13;
        private LayoutView layoutView3;
        private GridColumn colAddParts, ColStart, ColComplete, colParts, colOpenDocuments, colDocuments, Doc, colValue, CAMCOL, SOPCOL, colImage;
        private RepositoryItemButtonEdit BTN_Parts, BTN_Start, BTN_Complete, BTN_DOC, CamBTN, SOPLink, GMultiChoice1, GPDIMultiChoice;
        private RepositoryItemHyperLinkEdit GHyperLinkEdit, repositoryItemHyperLinkEdit5, repositoryItemHyperLinkEdit7, repositoryItemHyperLinkEdit10,
            repositoryItemHyperLinkEdit12, repositoryItemHyperLinkEdit13, repositoryItemHyperLinkEdit15;
        private RepositoryItemTextEdit GTextEdit;
        private RepositoryItemMemoEdit GMemoEdit;
        private RepositoryItemMemoExEdit GMemoExEdit;
        private RepositoryItemRichTextEdit GRichTextEdit;
        private RepositoryItemDateEdit GDateEdit;
        private RepositoryItemTimeEdit GTimeEdit;
        private RepositoryItemCalcEdit GCalcEdit;
        private RepositoryItemSpinEdit GSpinEdit;
        private RepositoryItemTrackBar GTrackBar;
        private RepositoryItemCheckEdit GCheckEdit;
        private RepositoryItemToggleSwitch GToggleSwitch;
        private RepositoryItemLookUpEdit GLookUpEdit;
        private RepositoryItemImageComboBox GSig;
        private ImageList imageList1, imageList2;
        private WindowsUIButtonPanel windowsUIButtonPanel1, windowsUIButtonPanel3;
        private SimpleButton simpleButton22;
        private SimpleButton simpleButton9, simpleButton11, simpleButton12, simpleButton13, simpleButton17, simpleButton21;
        private SimpleButton simpleButton23, simpleButton25, simpleButton27, simpleButton28, simpleButton29, simpleButton30, simpleButton31, simpleButton32, simpleButton33;
        private SplitContainerControl splitContainerControl1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
        private DevExpress.XtraRichEdit.RichEditControl SOP_Text, richEditControl3, richEditControl4;
        private LabelControl Lab_Category, lab_Type, lab_Subject, lab_Ref, lab_Published;
        private DevExpress.XtraPdfViewer.PdfViewer pdfViewer1;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private WebBrowser webBrowser1;
        private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;

        public EventGeneric()
        {
            InitializeComponent();
            splitContainerControl1.Collapsed = true;
        }

        //====================================
        //Load the job of a Recent tile or CreateTile
        //====================================
        public override void ShowModule(object item)
        {
            try
            {
                DS_Job.Clear();
                m_Job = long.Parse(item.ToString());
                DA_Event.SelectCommand.Parameters["ID"].Value = item;
                foreach (OleDbDataAdapter da in new[] { DA_Tasks, DA_Document, DA_Event_Task_Document })
                    da.SelectCommand.Parameters["Event_ID"].Value = item;
                DA_Event.Fill(DS_Job);
                DA_Task.Fill(DS_Job);
                DA_Tasks.Fill(DS_Job);
                DA_Document.Fill(DS_Job);
                DA_Event_Task_Document.Fill(DS_Job, "Event_Task_Document");
                DA_Lookup.Fill(DS_Job);
                DA_Image.SelectCommand.Parameters["Equipment_ID"].Value = DS_Job.Event.Rows[0]["Equipment_ID"];
                DA_Hist_Job.SelectCommand.Parameters["Equipment_ID"].Value = DS_Job.Event.Rows[0]["Equipment_ID"];
                DA_Hist_Issue.SelectCommand.Parameters["Equipment_ID"].Value = DS_Job.Event.Rows[0]["Equipment_ID"];
                DA_Image.Fill(DS_Job);
                DA_Hist_Job.Fill(DS_Job);
                DA_Hist_Issue.Fill(DS_Job);
                xtraTabControl1.SelectedTabPageIndex = 0;
                simpleButton21.ImageIndex = int.Parse(DS_Job.Event.Rows[0]["Status"].ToString()) >= 8900 ? 1 : 0;
            }
            catch
            {
                Utils.LaunchRepair();
            }
        }

        private void gridView1_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            t_ActiveRow = e.RowHandle;
        }

        // A visible row marked Required without a value stops the step (as EventViewer's Validate).
        //====================================
        //The job's report on the report page (as EventViewer loads PDI-Report)
        //====================================
        private void simpleButton22_Click(object sender, EventArgs e)
        {
            try
            {
                t_zoomindex = 3;
                crystalReportViewer1.Zoom(t_zoom[t_zoomindex]);
                xtraTabControl1.SelectedTabPageIndex = 6;
                CrystalDecisions.CrystalReports.Engine.ReportDocument rdoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                rdoc.Load(string.Format("{0}\\Job-DocumentPack.rpt", AppDomain.CurrentDomain.GetData("ReportDirectory")));
                crystalReportViewer1.ReportSource = rdoc;
                crystalReportViewer1.SelectionFormula = string.Format("{{Event.ID}}={0}", m_Job);
                crystalReportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("An error occurred loading the report\r\nError: {0}", ex.Message), "Report Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private new bool Validate()
        {
            bool returnvalue = true;
            for (int i = 0; i < gridView3.RowCount; i++)
            {
                if (gridView3.IsRowVisible(i) == RowVisibleState.Visible && bool.Parse(gridView3.GetRowCellValue(i, "Required").ToString()))
                {
                    if (gridView3.GetRowCellValue(i, "Value") == DBNull.Value)
                    {
                        returnvalue = false;
                        gridView3.FocusedRowHandle = i;
                        gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
                        gridView3.InvalidateRowCell(i, gridView3.Columns["Value"]);
                    }
                }
            }
            return returnvalue;
        }

        private bool DownloadFile(string Source, out string Dest)
        {
            bool returnvalue = false;
            Dest = string.Empty;
            try
            {
                string temp = AppDomain.CurrentDomain.GetData("TempDirectory").ToString();
                System.IO.Directory.CreateDirectory(temp);
                Dest = System.IO.Path.Combine(temp, System.IO.Path.GetFileName(Source));
                if (!System.IO.File.Exists(Dest))
                {
                    if (Source.ToUpper().Contains("HTTP"))
                    {
                        using (System.Net.WebClient wc = new System.Net.WebClient())
                        {
                            wc.DownloadFile(Source, Dest);
                        }
                    }
                    else
                    {
                        System.IO.File.Copy(Source, Dest, true);
                    }
                }
                returnvalue = System.IO.File.Exists(Dest);
            }
            catch { }
            return returnvalue;
        }

        //====================================
        //Designer helpers
        //====================================
        internal static T Page<T>(XtraTabControl tc, string text, T c) where T : Control
        {
            XtraTabPage p = new XtraTabPage { Text = text, Name = text };
            if (c != null)
            {
                c.Dock = DockStyle.Fill;
                p.Controls.Add(c);
            }
            tc.TabPages.Add(p);
            return c;
        }

        private static SimpleButton Button(Control parent, string text, System.EventHandler click)
        {
            SimpleButton b = new SimpleButton { Text = text, Name = text, Dock = DockStyle.Left, Width = 90 };
            if (click != null) b.Click += click;
            parent.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_Job = new DS_Job { DataSetName = "DS_Job" };
            DbConnection = new OleDbConnection(@"Data Source=|DataDirectory|\EJob.db");
            OleDbConnection cn = DbConnection;
            string tasksOf = "Task_ID IN (SELECT ID FROM Event_Task WHERE Event_ID = ?)";

            //====================================
            //Adapters
            //====================================
            DA_Event = Adapter("Event", Cmd(cn, "SELECT ID, Subject, Status, Equipment_ID, Notes FROM Event WHERE ID = ?", "ID"), null,
                Cmd(cn, "UPDATE Event SET Status = ?, Notes = ? WHERE ID = ?", "Status", "Notes", "Original_ID"));
            DA_Task = Adapter("Task", Cmd(cn, "SELECT ID, Description, Type FROM Task"));
            // The tasks bring their parts: each refill of DA_Tasks fills Event_Task_Stock again.
            DA_Tasks = Adapter("Event_Task", Cmd(cn, "SELECT ID, Event_ID, Task_ID, Description, Status FROM Event_Task WHERE Event_ID = ?; " +
                "SELECT ID, Task_ID, Stock_ID, Quantity, Quantity_Used FROM Event_Task_Stock WHERE " + tasksOf, "Event_ID"), null,
                Cmd(cn, "UPDATE Event_Task SET Status = ? WHERE ID = ?", "Status", "Original_ID"));
            DA_Tasks.TableMappings.Add("Table1", "Event_Task_Stock");
            DA_Document = Adapter("Document", Cmd(cn, "SELECT ID, Task_ID, Name, Status FROM Document WHERE " + tasksOf, "Event_ID"), null,
                Cmd(cn, "UPDATE Document SET Status = ? WHERE ID = ?", "Status", "Original_ID"));
            DA_Event_Task_Document = Adapter("Event_Task_Document", Cmd(cn, "SELECT Task_ID, ID AS Document_ID, Name, Status FROM Document WHERE " + tasksOf, "Event_ID"));
            DA_Sections = Adapter("Document_Section", Cmd(cn, "SELECT DISTINCT Document_ID, Section_Name, Section_Index FROM Document_Attribute WHERE Document_ID = ? ORDER BY Section_Index", "Document_ID"));
            DA_Document_Attributes = Adapter("Document_Attribute", Cmd(cn, "SELECT Document_ID, ID, Section_Name, Section_Index, \"Index\", Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_Link, SOP_Text FROM Document_Attribute WHERE Document_ID = ? ORDER BY Section_Index, \"Index\"", "Document_ID"), null,
                Cmd(cn, "UPDATE Document_Attribute SET Value = ? WHERE Document_ID = ? AND ID = ?", "Value", "Original_Document_ID", "Original_ID"));
            DA_Document_Attribute_Image = Adapter("Document_Attribute_Image", Cmd(cn, "SELECT Document_ID, Attribute_ID, Image_ID, Comments FROM Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ?", "Document_ID", "Attribute_ID"),
                Cmd(cn, "INSERT INTO Document_Attribute_Image (Document_ID, Attribute_ID, Image_ID, Comments) VALUES (?, ?, ?, ?)", "Document_ID", "Attribute_ID", "Image_ID", "Comments"),
                Cmd(cn, "UPDATE Document_Attribute_Image SET Comments = ? WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Comments", "Original_Document_ID", "Original_Attribute_ID", "Original_Image_ID"),
                Cmd(cn, "DELETE FROM Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Original_Document_ID", "Original_Attribute_ID", "Original_Image_ID"));
            DA_Image = Adapter("Equipment_Image", Cmd(cn, "SELECT ID, Equipment_ID, Tag, Comments, Dirty, LastChange FROM Equipment_Image WHERE Equipment_ID = ?", "Equipment_ID"),
                Cmd(cn, "INSERT INTO Equipment_Image (ID, Equipment_ID, Tag, Comments, Dirty, LastChange) VALUES (?, ?, ?, ?, ?, ?)", "ID", "Equipment_ID", "Tag", "Comments", "Dirty", "LastChange"),
                Cmd(cn, "UPDATE Equipment_Image SET Comments = ?, Dirty = 1 WHERE ID = ?", "Comments", "Original_ID"),
                Cmd(cn, "DELETE FROM Equipment_Image WHERE ID = ?", "Original_ID"));
            DA_Lookup = Adapter("SYSTEM_LookupSet", Cmd(cn, "SELECT LookupSet, Value, Description FROM SYSTEM_LookupSet"));
            DA_Hist_Job = Adapter("History_Job", Cmd(cn, "SELECT ID, Reference, Start, Status FROM History_Job WHERE Equipment_ID = ?", "Equipment_ID"));
            DA_Hist_Issue = Adapter("History_Event", Cmd(cn, "SELECT ID, Subject, Creation_Date FROM History_Event WHERE Equipment_ID = ?", "Equipment_ID"));

            //====================================
            //Repository items
            //====================================
            BTN_Parts = Buttons("Add Parts");
            BTN_Parts.ButtonClick += BTN_Parts_ButtonClick;
            BTN_Start = Buttons("Clock In", "Finish");
            BTN_Start.ButtonClick += BTN_Start_ButtonClick;
            BTN_Complete = Buttons("Complete", "Continue");
            BTN_Complete.ButtonClick += BTN_Complete_ButtonClick;
            BTN_DOC = Choices("Start", "Pause", "View");
            for (int i = 0; i < 3; i++) BTN_DOC.Buttons[i].Tag = (i + 1).ToString();
            BTN_DOC.ButtonClick += BTN_DOC_ButtonClick;
            CamBTN = Buttons("Photo", "Signature");
            CamBTN.ButtonClick += Camera_ButtonClick;
            SOPLink = Buttons("Procedure");
            SOPLink.ButtonClick += SOPLink_ButtonClick;
            GMultiChoice1 = Choices("Yes", "No", "N/A");
            GMultiChoice1.ButtonClick += GMultiChoice1_ButtonClick;
            GPDIMultiChoice = Choices("OK", "Adjusted", "Replaced");
            GPDIMultiChoice.ButtonClick += GPDIMultiChoice_ButtonClick;
            GHyperLinkEdit = new RepositoryItemHyperLinkEdit();
            GHyperLinkEdit.OpenLink += GHyperLinkEdit_OpenLink;
            repositoryItemHyperLinkEdit5 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit5.OpenLink += repositoryItemHyperLinkEdit5_OpenLink;
            repositoryItemHyperLinkEdit7 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit7.OpenLink += repositoryItemHyperLinkEdit7_OpenLink;
            repositoryItemHyperLinkEdit10 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit10.OpenLink += repositoryItemHyperLinkEdit10_OpenLink;
            repositoryItemHyperLinkEdit12 = new RepositoryItemHyperLinkEdit { NullText = "Parts" };
            repositoryItemHyperLinkEdit12.OpenLink += repositoryItemHyperLinkEdit12_OpenLink;
            repositoryItemHyperLinkEdit13 = new RepositoryItemHyperLinkEdit { NullText = "Open Documents" };
            repositoryItemHyperLinkEdit13.OpenLink += repositoryItemHyperLinkEdit13_OpenLink;
            repositoryItemHyperLinkEdit15 = new RepositoryItemHyperLinkEdit { NullText = "All Documents" };
            repositoryItemHyperLinkEdit15.OpenLink += repositoryItemHyperLinkEdit15_OpenLink;
            GTextEdit = new RepositoryItemTextEdit { Mask = { MaskType = DevExpress.XtraEditors.Mask.MaskType.Simple } };
            GMemoEdit = new RepositoryItemMemoEdit();
            GMemoEdit.DoubleClick += GMemoEdit_DoubleClick;
            GMemoExEdit = new RepositoryItemMemoExEdit();
            GRichTextEdit = new RepositoryItemRichTextEdit();
            GDateEdit = new RepositoryItemDateEdit();
            GTimeEdit = new RepositoryItemTimeEdit();
            GTimeEdit.ButtonClick += GTimeEdit_ButtonClick;
            GTimeEdit.EditValueChanging += GTimeEdit_EditValueChanging;
            GCalcEdit = new RepositoryItemCalcEdit();
            GSpinEdit = new RepositoryItemSpinEdit();
            GTrackBar = new RepositoryItemTrackBar();
            GCheckEdit = new RepositoryItemCheckEdit();
            GToggleSwitch = new RepositoryItemToggleSwitch();
            GToggleSwitch.EditValueChanged += repositoryItemToggleSwitch1_EditValueChanged;
            GLookUpEdit = new RepositoryItemLookUpEdit { DataSource = DS_Job.SYSTEM_LookupSet, DisplayMember = "Description", ValueMember = "Value" };
            GLookUpEdit.QueryPopUp += GLookUpEdit_QueryPopUp;
            GLookUpEdit.CloseUp += GLookUpEdit_CloseUp;
            imageList1 = new ImageList(components);
            imageList2 = new ImageList(components);
            imageList2.Images.Add(new Bitmap(16, 16));
            imageList2.Images.Add(new Bitmap(16, 16));
            GSig = new RepositoryItemImageComboBox { SmallImages = imageList1 };

            //====================================
            //Pages of xtraTabControl1
            //====================================
            xtraTabControl1 = new XtraTabControl { Name = "xtraTabControl1", Dock = DockStyle.Fill };
            xtraTabControl1.Resize += xtraTabControl1_Resize;

            // 0: tasks with their documents and parts
            gridView1 = new GridView { Name = "gridView1" };
            colParts = DesignerParts.Column("colParts", "Parts", repositoryItemHyperLinkEdit12);
            colOpenDocuments = DesignerParts.Column("colOpenDocuments", "OpenDocuments", repositoryItemHyperLinkEdit13);
            colDocuments = DesignerParts.Column("colDocuments", "Documents", repositoryItemHyperLinkEdit15);
            foreach (GridColumn c in new[] { colParts, colOpenDocuments, colDocuments }) c.UnboundType = DevExpress.Data.UnboundColumnType.String;
            colAddParts = DesignerParts.Column("colAddParts", "ID", BTN_Parts);
            ColStart = DesignerParts.Column("ColStart", "ID", BTN_Start);
            ColComplete = DesignerParts.Column("ColComplete", "ID", BTN_Complete);
            gridView1.Columns.AddRange(new[] { DesignerParts.ReadOnlyColumn("colDescription", "Description"), DesignerParts.ReadOnlyColumn("colStatus", "Status"), colOpenDocuments, colDocuments, colParts, colAddParts, ColStart, ColComplete });
            gridView1.CustomRowCellEdit += gridView1_CustomRowCellEdit;
            gridView1.MasterRowExpanded += gridView1_MasterRowExpanded;
            gridView1.FocusedRowChanged += gridView1_FocusedRowChanged;
            gridView4 = new GridView { Name = "gridView4" };
            Doc = DesignerParts.Column("Doc", "Document_ID", BTN_DOC);
            gridView4.Columns.AddRange(new[] { DesignerParts.ReadOnlyColumn("colName", "Name"), DesignerParts.ReadOnlyColumn("colStatus1", "Status"), Doc });
            gridView4.CustomDrawCell += gridView4_CustomDrawCell;
            gridView4.CustomRowCellEdit += gridView4_CustomRowCellEdit;
            gridView4.FocusedRowChanged += gridView4_FocusedRowChanged;
            gridView11 = new GridView { Name = "gridView11" };
            gridView11.Columns.AddRange(new[] { DesignerParts.Column("colStock_ID1", "Stock_ID"), DesignerParts.Column("colQuantity1", "Quantity"), DesignerParts.Column("colQuantity_Used1", "Quantity_Used") });
            gridView11.RowUpdated += gridView11_RowUpdated;
            gridControl9 = new GridControl { Name = "gridControl9", DataSource = DS_Job, DataMember = "Event_Task" };
            gridControl9.LevelTree.Nodes.AddRange(new[] {
                new GridLevelNode { RelationName = "Event_Task_Event_Task_Document", LevelTemplate = gridView4 },
                new GridLevelNode { RelationName = "Event_Task_Event_Task_Stock", LevelTemplate = gridView11 } });
            gridControl9.ViewCollection.AddRange(new BaseView[] { gridView1, gridView4, gridView11 });
            gridControl9.MainView = gridView1;
            Panel tasks = Page(xtraTabControl1, "TASKS", new Panel());
            gridControl9.Dock = DockStyle.Fill;
            tasks.Controls.Add(gridControl9);
            Panel taskBar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            tasks.Controls.Add(taskBar);
            simpleButton17 = Button(taskBar, "Add Task", simpleButton17_Click);
            simpleButton13 = Button(taskBar, "Notes", simpleButton13_Click_1);
            simpleButton21 = Button(taskBar, "Job", null);
            simpleButton22 = Button(taskBar, "Report", simpleButton22_Click);
            simpleButton21.ImageList = imageList2;

            // 1: the document's sections and checklist
            Panel doc = Page(xtraTabControl1, "DOCUMENT", new Panel());
            gridView3 = new GridView { Name = "gridView3" };
            colValue = DesignerParts.Column("colValue", "Value");
            CAMCOL = DesignerParts.Column("CAMCOL", "ID", CamBTN);
            SOPCOL = DesignerParts.Column("SOPCOL", "ID", SOPLink);
            gridView3.Columns.AddRange(new[] { DesignerParts.ReadOnlyColumn("colPublic_Description", "Public_Description"), colValue, CAMCOL, SOPCOL, DesignerParts.Column("colImage_Enabled", "ImageEnabled", null, false) });
            gridView3.CustomRowCellEdit += gridView3_CustomRowCellEdit;
            gridView3.ShowingEditor += gridView3_ShowingEditor;
            gridView3.CalcRowHeight += gridView3_CalcRowHeight;
            gridView3.FocusedRowChanged += gridView3_FocusedRowChanged;
            gridView3.RowUpdated += gridView3_RowUpdated;
            gridControl4 = new GridControl { Name = "gridControl4", Dock = DockStyle.Fill, DataSource = DS_Job, DataMember = "Document_Attribute" };
            gridControl4.MainView = gridView3;
            splitContainerControl1 = new SplitContainerControl { Name = "splitContainerControl1", Dock = DockStyle.Fill, Horizontal = true };
            splitContainerControl1.Panel1.Controls.Add(gridControl4);
            xtraTabControl3 = new XtraTabControl { Name = "xtraTabControl3", Dock = DockStyle.Fill };
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl3);
            progressPanel2 = new DevExpress.XtraWaitForm.ProgressPanel { Dock = DockStyle.Top, Visible = false };
            splitContainerControl1.Panel2.Controls.Add(progressPanel2);
            doc.Controls.Add(splitContainerControl1);
            windowsUIButtonPanel1 = new WindowsUIButtonPanel { Name = "windowsUIButtonPanel1", Dock = DockStyle.Top, Height = 40 };
            windowsUIButtonPanel1.ButtonClick += windowsUIButtonPanel1_ButtonClick;
            doc.Controls.Add(windowsUIButtonPanel1);
            Panel docBar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            doc.Controls.Add(docBar);
            simpleButton12 = Button(docBar, "Back", simpleButton12_Click);
            simpleButton11 = Button(docBar, "Next", simpleButton11_Click);
            simpleButton9 = Button(docBar, "Finish", simpleButton9_Click);
            // Buttons[1] is the instructions toggle (LoadSOP checks it); the push buttons keep
            // the visible indices ButtonClick reads: 0 check in, 1 camera, 2 cancel.
            windowsUIButtonPanel3 = new WindowsUIButtonPanel { Name = "windowsUIButtonPanel3", Dock = DockStyle.Bottom, Height = 40 };
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Check In", ButtonStyle.PushButton) { VisibleIndex = 0 });
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Instructions", ButtonStyle.CheckButton) { VisibleIndex = 3 });
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Camera", ButtonStyle.PushButton) { VisibleIndex = 1 });
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Cancel", ButtonStyle.PushButton) { VisibleIndex = 2 });
            windowsUIButtonPanel3.ButtonClick += windowsUIButtonPanel3_ButtonClick;
            windowsUIButtonPanel3.ButtonChecked += windowsUIButtonPanel3_ButtonChecked;
            windowsUIButtonPanel3.ButtonUnchecked += windowsUIButtonPanel3_ButtonUnchecked;
            doc.Controls.Add(windowsUIButtonPanel3);

            // 2: the event notes
            richEditControl4 = Page(xtraTabControl1, "NOTES", new DevExpress.XtraRichEdit.RichEditControl { Name = "richEditControl4" });
            richEditControl4.DataBindings.Add("Text", DS_Job, "Event.Notes", false, DataSourceUpdateMode.OnPropertyChanged);
            richEditControl4.Leave += richEditControl4_Leave;

            // 3: past jobs and issues of the equipment
            Panel hist = Page(xtraTabControl1, "HISTORY", new Panel());
            gridView12 = new GridView { Name = "gridView12" };
            gridView12.Columns.AddRange(new[] { DesignerParts.Column("colHJob", "ID", repositoryItemHyperLinkEdit5), DesignerParts.ReadOnlyColumn("colHReference", "Reference"), DesignerParts.ReadOnlyColumn("colHStart", "Start"), DesignerParts.ReadOnlyColumn("colHStatus", "Status") });
            gridControl12 = new GridControl { Name = "gridControl12", Dock = DockStyle.Fill, DataSource = DS_Job, DataMember = "History_Job" };
            gridControl12.MainView = gridView12;
            gridView13 = new GridView { Name = "gridView13" };
            gridView13.Columns.AddRange(new[] { DesignerParts.Column("colHIssue", "ID", repositoryItemHyperLinkEdit7), DesignerParts.ReadOnlyColumn("colHSubject", "Subject"), DesignerParts.ReadOnlyColumn("colHCreated", "Creation_Date") });
            gridControl13 = new GridControl { Name = "gridControl13", Dock = DockStyle.Bottom, Height = 150, DataSource = DS_Job, DataMember = "History_Event" };
            gridControl13.MainView = gridView13;
            hist.Controls.Add(gridControl12);
            hist.Controls.Add(gridControl13);

            // 4: equipment pictures
            layoutView3 = new LayoutView { Name = "layoutView3" };
            colImage = new LayoutViewColumn { Name = "colImage", FieldName = "Image", UnboundType = DevExpress.Data.UnboundColumnType.Object, Visible = true };
            layoutView3.Columns.AddRange(new GridColumn[] { colImage, DesignerParts.Column("colTag", "Tag"), DesignerParts.Column("colComments", "Comments") });
            layoutView3.CustomUnboundColumnData += layoutView3_CustomUnboundColumnData;
            GridControl pictures = Page(xtraTabControl1, "PICTURES", new GridControl { Name = "gridControl10", DataSource = DS_Job, DataMember = "Equipment_Image" });
            pictures.MainView = layoutView3;

            // 5: the document list (opens FRM_EJob_DocView)
            GridView docList = new GridView { Name = "gridView5" };
            docList.Columns.AddRange(new[] { DesignerParts.Column("colDocLink", "ID", repositoryItemHyperLinkEdit10), DesignerParts.ReadOnlyColumn("colDocName", "Name"), DesignerParts.ReadOnlyColumn("colDocStatus", "Status") });
            gridControl11 = Page(xtraTabControl1, "DOCUMENTS", new GridControl { Name = "gridControl11", DataSource = DS_Job, DataMember = "Document" });
            gridControl11.MainView = docList;
            gridControl11.Click += gridControl11_Click;

            // 6: the report
            Panel report = Page(xtraTabControl1, "REPORT", new Panel());
            crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer { Name = "crystalReportViewer1", Dock = DockStyle.Fill };
            report.Controls.Add(crystalReportViewer1);
            Panel reportBar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            report.Controls.Add(reportBar);
            simpleButton28 = Button(reportBar, "Zoom Out", simpleButton28_Click);
            simpleButton27 = Button(reportBar, "Zoom In", simpleButton27_Click);
            simpleButton29 = Button(reportBar, "First", simpleButton29_Click);
            simpleButton30 = Button(reportBar, "Previous", simpleButton30_Click);
            simpleButton31 = Button(reportBar, "Next", simpleButton31_Click);
            simpleButton32 = Button(reportBar, "Last", simpleButton32_Click);
            simpleButton23 = Button(reportBar, "Print", simpleButton23_Click);
            simpleButton33 = Button(reportBar, "Export", simpleButton33_Click);
            simpleButton25 = Button(reportBar, "E-mail", simpleButton25_Click);

            // 7: spare; 8: the job's parts (no filter is put on it)
            Page<Control>(xtraTabControl1, "SPARE", null);
            GridView parts = new GridView { Name = "gridView8" };
            parts.Columns.AddRange(new[] { DesignerParts.Column("colPTask", "Task_ID"), DesignerParts.Column("colPStock", "Stock_ID"), DesignerParts.Column("colPQuantity", "Quantity"), DesignerParts.Column("colPUsed", "Quantity_Used") });
            GridControl partsGrid = Page(xtraTabControl1, "PARTS", new GridControl { Name = "gridControl8", DataSource = DS_Job, DataMember = "Event_Task_Stock" });
            partsGrid.MainView = parts;

            //====================================
            //Pages of xtraTabControl3 (instructions)
            //====================================
            SOP_Text = Page(xtraTabControl3, "Text", new DevExpress.XtraRichEdit.RichEditControl { Name = "SOP_Text" });
            Panel article = Page(xtraTabControl3, "Article", new Panel());
            richEditControl3 = new DevExpress.XtraRichEdit.RichEditControl { Name = "richEditControl3", Dock = DockStyle.Fill };
            article.Controls.Add(richEditControl3);
            Lab_Category = new LabelControl { Name = "Lab_Category", Dock = DockStyle.Top };
            lab_Type = new LabelControl { Name = "lab_Type", Dock = DockStyle.Top };
            lab_Subject = new LabelControl { Name = "lab_Subject", Dock = DockStyle.Top };
            lab_Ref = new LabelControl { Name = "lab_Ref", Dock = DockStyle.Top };
            lab_Published = new LabelControl { Name = "lab_Published", Dock = DockStyle.Top };
            article.Controls.AddRange(new Control[] { lab_Published, lab_Ref, lab_Subject, lab_Type, Lab_Category });
            pdfViewer1 = Page(xtraTabControl3, "PDF", new DevExpress.XtraPdfViewer.PdfViewer { Name = "pdfViewer1" });
            pdfViewer1.ZoomChanged += pdfViewer1_ZoomChanged;
            pdfViewer1.ScrollPositionChanged += pdfViewer1_ScrollPositionChanged;
            pdfViewer1.CurrentPageChanged += pdfViewer1_CurrentPageChanged;
            spreadsheetControl1 = Page(xtraTabControl3, "Excel", new DevExpress.XtraSpreadsheet.SpreadsheetControl { Name = "spreadsheetControl1" });
            Page<Control>(xtraTabControl3, "Word", null);
            webBrowser1 = Page(xtraTabControl3, "Web", new WebBrowser { Name = "webBrowser1" });
            axWindowsMediaPlayer1 = Page(xtraTabControl3, "Video", new AxWMPLib.AxWindowsMediaPlayer { Name = "axWindowsMediaPlayer1" });
            ArticleOrWord(xtraTabControl3, richEditControl3, article);

            //====================================
            //EventGeneric
            //====================================
            Controls.Add(xtraTabControl1);
            Name = "EventGeneric";
            Size = new Size(1000, 700);
        }
    }
}
