using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    partial class EventViewer
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_Event = new DS_Event();
            DS_History = new DS_History();
            DBConnection = new OleDbConnection("Data Source=|DataDirectory|\\EPDI.db");

            //==================================================
            // Adapters on EPDI.db
            //==================================================
            DA_Event = Writable(Adapter(DBConnection, "Event", "SELECT ID, Subject, Status, Equipment_ID, Event_Type FROM Event WHERE ID = ?", "ID"),
                "Event", "ID", "Subject Status Equipment_ID Event_Type");
            DA_Event_Task = Writable(Adapter(DBConnection, "Event_Task", "SELECT ID, Event_ID, Task_ID, Description, Status FROM Event_Task WHERE Event_ID = ?", "Event_ID"),
                "Event_Task", "ID", "Event_ID Task_ID Description Status");
            DA_Document = Writable(Adapter(DBConnection, "Event_Task_Document", "SELECT ID, Event_ID, Task_ID, Description, Status, LastChange FROM Event_Task_Document WHERE Event_ID = ?", "Event_ID"),
                "Event_Task_Document", "ID", "Event_ID Task_ID Description Status LastChange");
            DA_Sections = Adapter(DBConnection, "Event_Task_Document_Section", "SELECT Document_ID, Section_Name, Section_Index FROM Event_Task_Document_Section WHERE Document_ID = ? ORDER BY Section_Index", "Document_ID");
            DA_Document_Attributes = Writable(Adapter(DBConnection, "Event_Task_Document_Attribute",
                "SELECT Document_ID, ID, Name, Public_Description, Section_Name, Section_Index, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text FROM Event_Task_Document_Attribute WHERE Document_ID = ? ORDER BY Section_Index, ID", "Document_ID"),
                "Event_Task_Document_Attribute", "Document_ID ID", "Name Public_Description Section_Name Section_Index DataType Value Required ReadOnly ImageEnabled LookUpSet KB_LINK SOP_Text");
            DA_Document_Attributes_Images = Writable(Adapter(DBConnection, "Event_Task_Document_Attribute_Image",
                "SELECT Document_ID, Attribute_ID, Image_ID, Comments FROM Event_Task_Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ?", "Document_ID", "Attribute_ID"),
                "Event_Task_Document_Attribute_Image", "Document_ID Attribute_ID Image_ID", "Comments");
            DA_Stock = Writable(Adapter(DBConnection, "Event_Task_Stock", "SELECT ID, Event_ID, Task_ID, Stock_ID, Quantity, Quantity_Used FROM Event_Task_Stock WHERE Event_ID = ?", "Event_ID"),
                "Event_Task_Stock", "ID", "Event_ID Task_ID Stock_ID Quantity Quantity_Used");
            DA_Image = Writable(Adapter(DBConnection, "Equipment_Image", "SELECT ID, Equipment_ID, Tag, Comments, Sync, Created FROM Equipment_Image WHERE Equipment_ID = ?", "Equipment_ID"),
                "Equipment_Image", "ID", "Equipment_ID Tag Comments Sync Created");
            DA_Equipment = Adapter(DBConnection, "Equipment", "SELECT ID, Model, Description FROM Equipment WHERE ID = ?", "ID");
            DA_Config = Adapter(DBConnection, "Equipment_Config", "SELECT Equipment_ID, Name, Value FROM Equipment_Config WHERE Equipment_ID = ?", "Equipment_ID");
            DA_KB = Adapter(DBConnection, "Event_KB", "SELECT Event_ID, Article_ID, Subject FROM Event_KB WHERE Event_ID = ?", "Event_ID");
            DA_Model = Adapter(DBConnection, "System_Model", "SELECT Model, Schematic FROM System_Model");
            DA_Lookup = Adapter(DBConnection, "SYSTEM_LookupSet", "SELECT LookupSet, Value, Description FROM SYSTEM_LookupSet");
            DA_TaskList = Adapter(DBConnection, "SYSTEM_Task", "SELECT ID, Description FROM SYSTEM_Task");
            DA_StockList = Adapter(DBConnection, "SYSTEM_Stock", "SELECT ID, Description FROM SYSTEM_Stock");
            DA_TaskStatus = Adapter(DBConnection, "SYSTEM_Status", "SELECT ID, Description FROM SYSTEM_Status");
            DA_DocStatus = Adapter(DBConnection, "SYSTEM_Status", "SELECT ID, Description FROM SYSTEM_Status");
            DA_Event_Status = Adapter(DBConnection, "SYSTEM_Status", "SELECT ID, Description FROM SYSTEM_Status");
            DA_Event_Type = Adapter(DBConnection, "SYSTEM_EventType", "SELECT ID, Description FROM SYSTEM_EventType");
            DA_Job_Status = Adapter(DBConnection, "Job_Status", "SELECT ID, ID AS Status, Description FROM SYSTEM_Status");
            DA_Hist_Job = Adapter(DBConnection, "Equipment_Job", "SELECT ID, Equipment_ID, Reference, Customer, Status, Start, End FROM Equipment_Job WHERE Equipment_ID = ?", "Equipment_ID");
            DA_Hist_Event = Adapter(DBConnection, "Equipment_Event", "SELECT ID, Subject, Status, Equipment_ID, Event_Type FROM Event WHERE Equipment_ID = ?", "Equipment_ID");

            //==================================================
            // Editors
            //==================================================
            imageList1 = new ImageList(components);
            imageList2 = new ImageList(components);
            imageList2.Images.Add("Open", new System.Drawing.Bitmap(16, 16));
            imageList2.Images.Add("Closed", new System.Drawing.Bitmap(16, 16));
            BTN_Start = Buttons("Start", "Pause");
            BTN_Complete = Buttons("Complete", "Continue");
            BTN_DOC = Choices("Edit", "Hold", "Open");
            for (int i = 0; i < 3; i++) BTN_DOC.Buttons[i].Tag = (i + 1).ToString();
            CamBTN = Buttons("Photo", "Sign");
            SOPLink = Buttons("?");
            GMultiChoice1 = Choices("Yes", "No", "N/A");
            GPDIMultiChoice = Choices("OK", "Repair", "Replace", "N/A");
            GTextEdit = new RepositoryItemTextEdit { Mask = { MaskType = DevExpress.XtraEditors.Mask.MaskType.Simple } };
            GHyperLinkEdit = new RepositoryItemHyperLinkEdit();
            GMemoEdit = new RepositoryItemMemoEdit();
            GMemoExEdit = new RepositoryItemMemoExEdit();
            GRichTextEdit = new RepositoryItemRichTextEdit();
            GDateEdit = new RepositoryItemDateEdit();
            GTimeEdit = new RepositoryItemTimeEdit();
            GCalcEdit = new RepositoryItemCalcEdit();
            GSpinEdit = new RepositoryItemSpinEdit();
            GTrackBar = new RepositoryItemTrackBar();
            GCheckEdit = new RepositoryItemCheckEdit();
            GToggleSwitch = new RepositoryItemToggleSwitch();
            GLookUpEdit = new RepositoryItemLookUpEdit { DataSource = DS_Event.SYSTEM_LookupSet, DisplayMember = "Value", ValueMember = "Value" };
            GSig = new RepositoryItemImageComboBox { SmallImages = imageList1 };
            repositoryItemHyperLinkEdit12 = new RepositoryItemHyperLinkEdit { NullText = "Parts" };
            repositoryItemHyperLinkEdit13 = new RepositoryItemHyperLinkEdit { NullText = "Open Documents" };
            repositoryItemHyperLinkEdit15 = new RepositoryItemHyperLinkEdit { NullText = "All Documents" };
            repositoryItemHyperLinkEdit10 = new RepositoryItemHyperLinkEdit();

            //==================================================
            // Task list: tasks, their documents (level 0) and parts (level 1)
            //==================================================
            gridView1 = new GridView { Name = "gridView1" };
            gridView4 = new GridView { Name = "gridView4" };
            gridView11 = new GridView { Name = "gridView11" };
            ColStart = Column("ColStart", "ID", BTN_Start);
            ColComplete = Column("ColComplete", "ID", BTN_Complete);
            colParts = Column("colParts", "Parts", repositoryItemHyperLinkEdit12);
            colOpenDocuments = Column("colOpenDocuments", "Open", repositoryItemHyperLinkEdit13);
            colDocuments = Column("colDocuments", "Documents", repositoryItemHyperLinkEdit15);
            gridView1.Columns.AddRange(new GridColumn[] { ReadOnlyColumn("colID", "ID"), ReadOnlyColumn("colDescription", "Description"), ReadOnlyColumn("colStatus", "Status"),
                ColStart, ColComplete, colOpenDocuments, colDocuments, colParts });
            foreach (GridColumn c in new[] { colParts, colOpenDocuments, colDocuments })
            {
                c.UnboundType = DevExpress.Data.UnboundColumnType.String;
            }
            gridView4.Columns.AddRange(new GridColumn[] { ReadOnlyColumn("colDescription1", "Description"), ReadOnlyColumn("colStatus1", "Status"), Column("Doc", "ID", BTN_DOC) });
            gridView11.Columns.AddRange(new GridColumn[] { Column("colStock_ID1", "Stock_ID"), Column("colQuantity1", "Quantity"), Column("colQuantity_Used1", "Quantity_Used") });
            gridControl1 = Grid(gridView1, DS_Event, "Event_Task");
            gridControl1.LevelTree.Nodes.AddRange(new GridLevelNode[] {
                new GridLevelNode { RelationName = "Event_Task_Event_Task_Document", LevelTemplate = gridView4 },
                new GridLevelNode { RelationName = "Event_Task_Event_Task_Stock", LevelTemplate = gridView11 } });
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView4, gridView11 });
            windowsUIButtonPanel2 = new WindowsUIButtonPanel { Dock = DockStyle.Top };
            windowsUIButtonPanel2.Buttons.Add(new WindowsUIButton("Add Task", ButtonStyle.PushButton));

            //==================================================
            // Document: sections, checklist grid and the procedure side panel
            //==================================================
            gridView3 = new GridView { Name = "gridView3" };
            CAMCOL = Column("CAMCOL", string.Empty, CamBTN);
            SOPCOL = Column("SOPCOL", string.Empty, SOPLink);
            CAMCOL.UnboundType = DevExpress.Data.UnboundColumnType.String;
            SOPCOL.UnboundType = DevExpress.Data.UnboundColumnType.String;
            gridView3.Columns.AddRange(new GridColumn[] { ReadOnlyColumn("colPublic_Description", "Public_Description"), Column("colValue", "Value"), CAMCOL, SOPCOL });
            gridControl4 = Grid(gridView3, DS_Event, "Event_Task_Document_Attribute");
            windowsUIButtonPanel1 = new WindowsUIButtonPanel { Dock = DockStyle.Top };
            windowsUIButtonPanel3 = new WindowsUIButtonPanel { Dock = DockStyle.Bottom };
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Task List", ButtonStyle.PushButton));
            windowsUIButtonPanel3.Buttons.Add(new WindowsUIButton("Machine Images", ButtonStyle.PushButton));
            windowsUIButtonPanel4 = new WindowsUIButtonPanel { Dock = DockStyle.Bottom };
            simpleButton5 = new SimpleButton { Text = "Back", Dock = DockStyle.Left };
            simpleButton4 = new SimpleButton { Text = "Next", Dock = DockStyle.Right };
            simpleButton7 = new SimpleButton { Text = "Finish", Dock = DockStyle.Right };
            windowsUIButtonPanel4.Controls.AddRange(new Control[] { simpleButton5, simpleButton4, simpleButton7 });

            xtraTabControl3 = new XtraTabControl { Dock = DockStyle.Fill };
            SOP_Text = new DevExpress.XtraRichEdit.RichEditControl { Dock = DockStyle.Fill };
            progressPanel2 = new DevExpress.XtraWaitForm.ProgressPanel { Dock = DockStyle.Top, Visible = false };
            richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl { Dock = DockStyle.Fill };
            Lab_Category = new LabelControl { Dock = DockStyle.Top };
            lab_Type = new LabelControl { Dock = DockStyle.Top };
            lab_Subject = new LabelControl { Dock = DockStyle.Top };
            lab_Ref = new LabelControl { Dock = DockStyle.Top };
            lab_Published = new LabelControl { Dock = DockStyle.Top };
            pdfViewer1 = new DevExpress.XtraPdfViewer.PdfViewer { Dock = DockStyle.Fill };
            spreadsheetControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetControl { Dock = DockStyle.Fill };
            richEditControl2 = new DevExpress.XtraRichEdit.RichEditControl { Dock = DockStyle.Fill };
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill };
            axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer { Dock = DockStyle.Fill };
            Page(xtraTabControl3, "xtraTabPage17", SOP_Text, progressPanel2);
            Page(xtraTabControl3, "xtraTabPage18", richEditControl1, lab_Published, lab_Ref, lab_Subject, lab_Type, Lab_Category);
            Page(xtraTabControl3, "xtraTabPage19", pdfViewer1);
            Page(xtraTabControl3, "xtraTabPage20", spreadsheetControl1);
            Page(xtraTabControl3, "xtraTabPage21", richEditControl2);
            Page(xtraTabControl3, "xtraTabPage22", webBrowser1);
            Page(xtraTabControl3, "xtraTabPage16", axWindowsMediaPlayer1);

            splitContainerControl1 = new SplitContainerControl { Dock = DockStyle.Fill };
            splitContainerControl1.Panel1.Controls.AddRange(new Control[] { gridControl4, windowsUIButtonPanel1, windowsUIButtonPanel4, windowsUIButtonPanel3 });
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl3);

            //==================================================
            // Other tabs
            //==================================================
            gridView2 = new GridView { Name = "gridView2" };
            gridView2.Columns.AddRange(new GridColumn[] { Column("colTask_ID2", "Task_ID"), Column("colStock_ID", "Stock_ID"), Column("colQuantity", "Quantity"), Column("colQuantity_Used", "Quantity_Used") });
            gridControl8 = Grid(gridView2, DS_Event, "Event_Task_Stock");
            gridView5 = new GridView { Name = "gridView5" };
            gridControl2 = Grid(gridView5, DS_History, "Equipment_Job");
            gridView6 = new GridView { Name = "gridView6" };
            gridControl5 = Grid(gridView6, DS_History, "Equipment_Event");
            gridView8 = new GridView { Name = "gridView8" };
            gridControl6 = Grid(gridView8, DS_Event, "Equipment_Config");
            xtraTabControl2 = new XtraTabControl { Dock = DockStyle.Fill };
            Page(xtraTabControl2, "xtraTabPage6", gridControl2).Text = "Jobs";
            Page(xtraTabControl2, "xtraTabPage7", gridControl5).Text = "Events";
            Page(xtraTabControl2, "xtraTabPage9", gridControl6).Text = "Configuration";
            gridView10 = new GridView { Name = "gridView10" };
            gridView10.Columns.AddRange(new GridColumn[] { ReadOnlyColumn("gridColumn16", "Task_ID"), ReadOnlyColumn("colDescription2", "Description"), ReadOnlyColumn("gridColumn15", "Status"),
                ReadOnlyColumn("colLastChange1", "LastChange"), Column("gridColumn10", "ID", repositoryItemHyperLinkEdit10) });
            gridControl9 = Grid(gridView10, DS_Event, "Event_Task_Document");
            layoutView2 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            gridControl3 = Grid(layoutView2, DS_Event, "Event_KB");
            checkEdit1 = new CheckEdit { Text = "Track User", Dock = DockStyle.Top };
            pictureEdit1 = new PictureEdit { Dock = DockStyle.Fill };
            crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer { Dock = DockStyle.Fill };

            xtraTabControl1 = new XtraTabControl { Dock = DockStyle.Fill };
            DOCUMENT = Page(xtraTabControl1, "DOCUMENT", gridControl1, windowsUIButtonPanel2);
            ORDERPARTS = Page(xtraTabControl1, "ORDERPARTS", gridControl8);
            xtraTabPage1 = Page(xtraTabControl1, "xtraTabPage1", splitContainerControl1);
            MachineHistory = Page(xtraTabControl1, "MachineHistory", xtraTabControl2);
            TrackUnit = Page(xtraTabControl1, "TRACKUNIT", checkEdit1);
            AllDocuments = Page(xtraTabControl1, "AllDocuments", gridControl9);
            KnowledgeBase = Page(xtraTabControl1, "KnowledgeBase", gridControl3);
            IMAGES = Page(xtraTabControl1, "IMAGES", pictureEdit1);
            Page(xtraTabControl1, "xtraTabPage9");
            Page(xtraTabControl1, "xtraTabPage10");
            Print = Page(xtraTabControl1, "Print", crystalReportViewer1);

            //==================================================
            // Toolbar
            //==================================================
            simpleButton8 = new SimpleButton { Text = "Tasks" };
            simpleButton3 = new SimpleButton { Text = "History" };
            simpleButton1 = new SimpleButton { Text = "Track Unit" };
            simpleButton14 = new SimpleButton { Text = "Documents" };
            simpleButton13 = new SimpleButton { Text = "Knowledge Base" };
            simpleButton2 = new SimpleButton { Text = "Images" };
            simpleButton15 = new SimpleButton { Text = "Planning" };
            simpleButton22 = new SimpleButton { Text = "Print PDI" };
            simpleButton21 = new SimpleButton { Text = "Complete Job", ImageList = imageList2 };
            panelControl3 = new PanelControl { Dock = DockStyle.Top, Height = 32 };
            foreach (SimpleButton b in new[] { simpleButton21, simpleButton22, simpleButton15, simpleButton2, simpleButton13, simpleButton14, simpleButton1, simpleButton3, simpleButton8 })
            {
                b.Dock = DockStyle.Left;
                panelControl3.Controls.Add(b);
            }
            timer1 = new Timer(components);
            timer2 = new Timer(components);
            timer3 = new Timer(components) { Interval = 30000, Enabled = true };

            //==================================================
            // Handlers
            //==================================================
            xtraTabControl1.SelectedPageChanged += xtraTabControl1_SelectedPageChanged;
            simpleButton1.Click += simpleButton1_Click;
            simpleButton2.Click += simpleButton2_Click;
            simpleButton3.Click += simpleButton3_Click;
            simpleButton4.Click += simpleButton4_Click;
            simpleButton5.Click += simpleButton5_Click;
            simpleButton7.Click += simpleButton7_Click;
            simpleButton8.Click += simpleButton8_Click;
            simpleButton13.Click += simpleButton13_Click;
            simpleButton14.Click += simpleButton14_Click;
            simpleButton15.Click += simpleButton15_Click;
            simpleButton21.Click += simpleButton21_Click;
            simpleButton22.Click += simpleButton22_Click;
            timer3.Tick += timer3_Tick;
            gridView1.MasterRowExpanded += gridView1_MasterRowExpanded;
            gridView1.CustomRowCellEdit += gridView1_CustomRowCellEdit;
            gridView1.DoubleClick += gridView1_DoubleClick;
            repositoryItemHyperLinkEdit12.OpenLink += repositoryItemHyperLinkEdit12_OpenLink;
            repositoryItemHyperLinkEdit13.OpenLink += repositoryItemHyperLinkEdit13_OpenLink;
            repositoryItemHyperLinkEdit15.OpenLink += repositoryItemHyperLinkEdit15_OpenLink;
            BTN_Start.ButtonClick += BTN_Start_ButtonClick;
            BTN_Complete.ButtonClick += BTN_Complete_ButtonClick;
            gridView4.CustomDrawCell += gridView4_CustomDrawCell;
            gridView4.FocusedRowChanged += gridView4_FocusedRowChanged;
            BTN_DOC.ButtonClick += BTN_DOC_ButtonClick;
            gridView11.RowUpdated += gridView11_RowUpdated;
            windowsUIButtonPanel1.ButtonClick += windowsUIButtonPanel1_ButtonClick;
            windowsUIButtonPanel2.ButtonClick += windowsUIButtonPanel2_ButtonClick;
            windowsUIButtonPanel3.ButtonClick += windowsUIButtonPanel3_ButtonClick;
            gridView3.CustomRowCellEdit += gridView3_CustomRowCellEdit;
            gridView3.ShowingEditor += gridView3_ShowingEditor;
            gridView3.FocusedRowChanged += gridView3_FocusedRowChanged;
            gridView3.RowUpdated += gridView3_RowUpdated;
            GMemoEdit.DoubleClick += GMemoEdit_DoubleClick;
            CamBTN.ButtonClick += Camera_ButtonClick;
            GLookUpEdit.QueryPopUp += GLookUpEdit_QueryPopUp;
            GLookUpEdit.CloseUp += GLookUpEdit_CloseUp;
            GToggleSwitch.EditValueChanged += repositoryItemToggleSwitch1_EditValueChanged;
            GTimeEdit.ButtonClick += GTimeEdit_ButtonClick;
            GTimeEdit.EditValueChanging += GTimeEdit_EditValueChanging;
            GMultiChoice1.ButtonClick += GMultiChoice1_ButtonClick;
            GPDIMultiChoice.ButtonClick += GPDIMultiChoice_ButtonClick;
            SOPLink.ButtonClick += SOPLink_ButtonClick;
            GHyperLinkEdit.OpenLink += GHyperLinkEdit_OpenLink;
            repositoryItemHyperLinkEdit10.OpenLink += repositoryItemHyperLinkEdit10_OpenLink;

            Controls.Add(xtraTabControl1);
            Controls.Add(panelControl3);
            Name = "EventViewer";
        }
    }
}
