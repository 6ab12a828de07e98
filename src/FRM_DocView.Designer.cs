using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    partial class FRM_DocView
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_Event = new DS_Event();
            DbConnection = new System.Data.OleDb.OleDbConnection("Data Source=|DataDirectory|\\EPDI.db");

            //==================================================
            // Adapters on EPDI.db
            //==================================================
            DA_Document = Writable(Adapter(DbConnection, "Event_Task_Document", "SELECT ID, Event_ID, Task_ID, Description, Status, LastChange FROM Event_Task_Document WHERE ID = ?", "ID"),
                "Event_Task_Document", "ID", "Event_ID Task_ID Description Status LastChange");
            DA_Document_Attributes = Writable(Adapter(DbConnection, "Event_Task_Document_Attribute",
                "SELECT Document_ID, ID, Name, Public_Description, Section_Name, Section_Index, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text FROM Event_Task_Document_Attribute WHERE Document_ID = ? ORDER BY Section_Index, ID", "Document_ID"),
                "Event_Task_Document_Attribute", "Document_ID ID", "Name Public_Description Section_Name Section_Index DataType Value Required ReadOnly ImageEnabled LookUpSet KB_LINK SOP_Text");
            DA_Document_Attributes_Images = Writable(Adapter(DbConnection, "Event_Task_Document_Attribute_Image",
                "SELECT Document_ID, Attribute_ID, Image_ID, Comments FROM Event_Task_Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ?", "Document_ID", "Attribute_ID"),
                "Event_Task_Document_Attribute_Image", "Document_ID Attribute_ID Image_ID", "Comments");
            // The picture gallery reads each picture's Tag (computed, not stored).
            DS_Event.Event_Task_Document_Attribute_Image.Columns.Add("Tag", typeof(string), "''");
            DA_Lookup = Adapter(DbConnection, "SYSTEM_LookupSet", "SELECT LookupSet, Value, Description FROM SYSTEM_LookupSet");

            //==================================================
            // Checklist grid and its editors
            //==================================================
            imageList1 = new ImageList(components);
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
            gridView3 = new GridView { Name = "gridView3" };
            CAMCOL = Column("CAMCOL", string.Empty, CamBTN);
            SOPCOL = Column("SOPCOL", string.Empty, SOPLink);
            CAMCOL.UnboundType = DevExpress.Data.UnboundColumnType.String;
            SOPCOL.UnboundType = DevExpress.Data.UnboundColumnType.String;
            gridView3.Columns.AddRange(new GridColumn[] { ReadOnlyColumn("colSection_Name", "Section_Name"), ReadOnlyColumn("colPublic_Description", "Public_Description"), Column("colValue", "Value"), CAMCOL, SOPCOL });
            gridControl4 = Grid(gridView3, DS_Event, "Event_Task_Document_Attribute");

            //==================================================
            // Procedure / knowledge-base side panel
            //==================================================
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
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill };
            axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer { Dock = DockStyle.Fill };
            xtraTabPage17 = Page(xtraTabControl3, "xtraTabPage17", SOP_Text, progressPanel2);
            xtraTabPage18 = Page(xtraTabControl3, "xtraTabPage18", richEditControl1, lab_Published, lab_Ref, lab_Subject, lab_Type, Lab_Category);
            xtraTabPage19 = Page(xtraTabControl3, "xtraTabPage19", pdfViewer1);
            xtraTabPage20 = Page(xtraTabControl3, "xtraTabPage20", spreadsheetControl1);
            xtraTabPage21 = Page(xtraTabControl3, "xtraTabPage21");
            xtraTabPage22 = Page(xtraTabControl3, "xtraTabPage22", webBrowser1);
            xtraTabPage16 = Page(xtraTabControl3, "xtraTabPage16", axWindowsMediaPlayer1);
            xtraTabPage17.Text = "Text";
            xtraTabPage18.Text = "Article";
            xtraTabPage19.Text = "PDF";
            xtraTabPage20.Text = "Excel";
            xtraTabPage21.Text = "Word";
            xtraTabPage22.Text = "Web";
            xtraTabPage16.Text = "Video";
            ArticleOrWord(xtraTabControl3, richEditControl1, xtraTabPage18);
            splitContainerControl1 = new SplitContainerControl { Dock = DockStyle.Fill, Collapsed = true };
            splitContainerControl1.Panel1.Controls.Add(gridControl4);
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl3);

            simpleButton1 = new SimpleButton { Text = "Complete", Dock = DockStyle.Right };
            simpleButton3 = new SimpleButton { Text = "Close", Dock = DockStyle.Right };
            panelControl2 = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            panelControl2.Controls.AddRange(new Control[] { simpleButton1, simpleButton3 });

            //==================================================
            // Handlers
            //==================================================
            gridView3.CustomRowCellEdit += gridView3_CustomRowCellEdit;
            gridView3.ShowingEditor += gridView3_ShowingEditor;
            gridView3.FocusedRowChanged += gridView3_FocusedRowChanged;
            gridView3.RowUpdated += gridView3_RowUpdated;
            GMemoEdit.DoubleClick += GMemoEdit_DoubleClick;
            CamBTN.ButtonClick += Camera_ButtonClick;
            SOPLink.ButtonClick += SOPLink_ButtonClick;
            GLookUpEdit.QueryPopUp += GLookUpEdit_QueryPopUp;
            GLookUpEdit.CloseUp += GLookUpEdit_CloseUp;
            GToggleSwitch.EditValueChanged += repositoryItemToggleSwitch1_EditValueChanged;
            GTimeEdit.ButtonClick += GTimeEdit_ButtonClick;
            GTimeEdit.EditValueChanging += GTimeEdit_EditValueChanging;
            GMultiChoice1.ButtonClick += GMultiChoice1_ButtonClick;
            GPDIMultiChoice.ButtonClick += GPDIMultiChoice_ButtonClick;
            GHyperLinkEdit.OpenLink += GHyperLinkEdit_OpenLink;
            pdfViewer1.ZoomChanged += pdfViewer1_ZoomChanged;
            pdfViewer1.ScrollPositionChanged += pdfViewer1_ScrollPositionChanged;
            pdfViewer1.CurrentPageChanged += pdfViewer1_CurrentPageChanged;
            simpleButton1.Click += simpleButton1_Click;
            simpleButton3.Click += simpleButton3_Click;
            Resize += xtraTabControl1_Resize;

            Controls.Add(splitContainerControl1);
            Controls.Add(panelControl2);
            ClientSize = new System.Drawing.Size(900, 600);
            Name = "FRM_DocView";
            Text = "Document";
        }
    }
}
