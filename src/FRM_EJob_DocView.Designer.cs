using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    //====================================
    // DataType codes of Document_Attribute rows
    //====================================
    public enum DataType
    {
        Text = 1, Hyperlink = 5, Memo = 10, MemoEx = 11, RTF = 12, Date = 20, Time = 25, Formula = 30, Number = 31, Track = 35,
        Select = 40, Slide = 41, Switch = 42, Link = 50, Radio = 60, PDIRadio = 61, Signature = 999
    }

    partial class FRM_EJob_DocView
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_Job = new DS_Job { DataSetName = "DS_Job" };
            DbConnection = new OleDbConnection(@"Data Source=|DataDirectory|\EJob.db");
            OleDbConnection cn = DbConnection;

            //====================================
            //Adapters
            //====================================
            DA_Document = Adapter("Document", Cmd(cn, "SELECT ID, Task_ID, Name, Status FROM Document WHERE ID = ?", "ID"), null,
                Cmd(cn, "UPDATE Document SET Status = ? WHERE ID = ?", "Status", "Original_ID"));
            DA_Document_Attributes = Adapter("Document_Attribute", Cmd(cn, "SELECT Document_ID, ID, Section_Name, Section_Index, \"Index\", Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_Link, SOP_Text FROM Document_Attribute WHERE Document_ID = ? ORDER BY Section_Index, \"Index\"", "Document_ID"), null,
                Cmd(cn, "UPDATE Document_Attribute SET Value = ? WHERE Document_ID = ? AND ID = ?", "Value", "Original_Document_ID", "Original_ID"));
            DA_Lookup = Adapter("SYSTEM_LookupSet", Cmd(cn, "SELECT LookupSet, Value, Description FROM SYSTEM_LookupSet"));
            DA_Document_Attribute_Image = Adapter("Document_Attribute_Image", Cmd(cn, "SELECT Document_ID, Attribute_ID, Image_ID, Comments FROM Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ?", "Document_ID", "Attribute_ID"),
                Cmd(cn, "INSERT INTO Document_Attribute_Image (Document_ID, Attribute_ID, Image_ID, Comments) VALUES (?, ?, ?, ?)", "Document_ID", "Attribute_ID", "Image_ID", "Comments"),
                Cmd(cn, "UPDATE Document_Attribute_Image SET Comments = ? WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Comments", "Original_Document_ID", "Original_Attribute_ID", "Original_Image_ID"),
                Cmd(cn, "DELETE FROM Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Original_Document_ID", "Original_Attribute_ID", "Original_Image_ID"));
            // The gallery reads each picture's Tag (attribute photos are not tagged).
            DS_Job.Document_Attribute_Image.Columns.Add("Tag", typeof(string), "''");

            //====================================
            //Repository items
            //====================================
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
            GSig = new RepositoryItemImageComboBox { SmallImages = imageList1 };

            //====================================
            //Attribute grid
            //====================================
            gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gridView3" };
            colPublic_Description = DesignerParts.ReadOnlyColumn("colPublic_Description", "Public_Description");
            colValue = DesignerParts.Column("colValue", "Value");
            CAMCOL = DesignerParts.Column("CAMCOL", "ID", CamBTN);
            SOPCOL = DesignerParts.Column("SOPCOL", "ID", SOPLink);
            colImage_Enabled = DesignerParts.Column("colImage_Enabled", "ImageEnabled", null, false);
            colSection_Name = DesignerParts.ReadOnlyColumn("colSection_Name", "Section_Name");
            gridView3.Columns.AddRange(new[] { colSection_Name, colPublic_Description, colValue, CAMCOL, SOPCOL, colImage_Enabled });
            gridView3.CustomRowCellEdit += gridView3_CustomRowCellEdit;
            gridView3.ShowingEditor += gridView3_ShowingEditor;
            gridView3.CalcRowHeight += gridView3_CalcRowHeight;
            gridView3.FocusedRowChanged += gridView3_FocusedRowChanged;
            gridView3.RowUpdated += gridView3_RowUpdated;
            gridControl4 = new GridControl { Name = "gridControl4", Dock = DockStyle.Fill, DataSource = DS_Job, DataMember = "Document_Attribute" };
            gridControl4.MainView = gridView3;

            //====================================
            //Instructions panel
            //====================================
            xtraTabControl3 = new XtraTabControl { Name = "xtraTabControl3", Dock = DockStyle.Fill };
            SOP_Text = EventGeneric.Page(xtraTabControl3, "Text", new DevExpress.XtraRichEdit.RichEditControl { Name = "SOP_Text" });
            panelControl16 = EventGeneric.Page(xtraTabControl3, "Article", new PanelControl { Name = "panelControl16" });
            richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl { Name = "richEditControl1", Dock = DockStyle.Fill };
            Lab_Category = new LabelControl { Name = "Lab_Category", Dock = DockStyle.Top };
            lab_Type = new LabelControl { Name = "lab_Type", Dock = DockStyle.Top };
            lab_Subject = new LabelControl { Name = "lab_Subject", Dock = DockStyle.Top };
            lab_Ref = new LabelControl { Name = "lab_Ref", Dock = DockStyle.Top };
            lab_Published = new LabelControl { Name = "lab_Published", Dock = DockStyle.Top };
            panelControl16.Controls.AddRange(new Control[] { richEditControl1, lab_Published, lab_Ref, lab_Subject, lab_Type, Lab_Category });
            pdfViewer1 = EventGeneric.Page(xtraTabControl3, "PDF", new DevExpress.XtraPdfViewer.PdfViewer { Name = "pdfViewer1" });
            pdfViewer1.ZoomChanged += pdfViewer1_ZoomChanged;
            pdfViewer1.ScrollPositionChanged += pdfViewer1_ScrollPositionChanged;
            pdfViewer1.CurrentPageChanged += pdfViewer1_CurrentPageChanged;
            spreadsheetControl1 = EventGeneric.Page(xtraTabControl3, "Excel", new DevExpress.XtraSpreadsheet.SpreadsheetControl { Name = "spreadsheetControl1" });
            EventGeneric.Page<Control>(xtraTabControl3, "Word", null);
            webBrowser1 = EventGeneric.Page(xtraTabControl3, "Web", new WebBrowser { Name = "webBrowser1" });
            axWindowsMediaPlayer1 = EventGeneric.Page(xtraTabControl3, "Video", new AxWMPLib.AxWindowsMediaPlayer { Name = "axWindowsMediaPlayer1" });
            ArticleOrWord(xtraTabControl3, richEditControl1, panelControl16);
            progressPanel2 = new DevExpress.XtraWaitForm.ProgressPanel { Dock = DockStyle.Top, Visible = false };

            splitContainerControl1 = new SplitContainerControl { Name = "splitContainerControl1", Dock = DockStyle.Fill, Horizontal = true, Collapsed = true };
            splitContainerControl1.Panel1.Controls.Add(gridControl4);
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl3);
            splitContainerControl1.Panel2.Controls.Add(progressPanel2);

            //====================================
            //Book / close
            //====================================
            panelControl2 = new PanelControl { Name = "panelControl2", Dock = DockStyle.Bottom, Height = 40 };
            simpleButton1 = new SimpleButton { Name = "simpleButton1", Text = "Book", Dock = DockStyle.Right };
            simpleButton1.Click += simpleButton1_Click;
            simpleButton3 = new SimpleButton { Name = "simpleButton3", Text = "Close", Dock = DockStyle.Left };
            simpleButton3.Click += simpleButton3_Click;
            panelControl2.Controls.Add(simpleButton1);
            panelControl2.Controls.Add(simpleButton3);

            Controls.Add(splitContainerControl1);
            Controls.Add(panelControl2);
            Resize += xtraTabControl1_Resize;
            Name = "FRM_EJob_DocView";
            Text = "Document";
            Size = new Size(900, 650);
        }
    }
}
