using System.Data.OleDb;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    partial class MachineReceipt
    {
        //====================================================================================
        // The wizard: 0 receipt type, 1 serial search, 2 IMAGES, 3 DOCUMENT, 4 Submit; the
        // adapters on EPDI.db.
        //====================================================================================
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DS_Receipt = new DS_Receipt();
            // The attribute gallery reads each photo's Tag (attribute photos are not tagged).
            this.DS_Receipt.Event_Task_Document_Attribute_Image.Columns.Add("Tag", typeof(string), "''");
            this.DBConnection = new OleDbConnection("Data Source=|DataDirectory|\\EPDI.db");
            this.imageList1 = new ImageList(this.components);

            //====================================================================================
            // Adapters
            //====================================================================================
            this.oleDbSelectCommand1 = Cmd(this.DBConnection, "SELECT ID, Name FROM Receipt_Type ORDER BY Name");
            this.DA_ReceiptType = Adapter("Receipt_Type", this.oleDbSelectCommand1, null, null, null);

            this.oleDbSelectCommand4 = Cmd(this.DBConnection, "SELECT ID, Model, Description, Customer FROM Equipment WHERE ID = ?", "ID");
            this.oleDbInsertCommand3 = Cmd(this.DBConnection, "INSERT INTO Equipment (ID, Model, Description, Customer) VALUES (?, ?, ?, ?)", "ID", "Model", "Description", "Customer");
            this.DA_Equipment = Adapter("Equipment", this.oleDbSelectCommand4, this.oleDbInsertCommand3, null, null);

            this.oleDbSelectCommand7 = Cmd(this.DBConnection, "SELECT ID, Equipment_ID, Tag, Comments, Active, Created FROM Equipment_Image WHERE Equipment_ID = ?", "Equipment_ID");
            this.oleDbInsertCommand5 = Cmd(this.DBConnection, "INSERT INTO Equipment_Image (ID, Equipment_ID, Tag, Comments, Active, Created) VALUES (?, ?, ?, ?, ?, ?)", "ID", "Equipment_ID", "Tag", "Comments", "Active", "Created");
            this.oleDbUpdateCommand6 = Cmd(this.DBConnection, "UPDATE Equipment_Image SET Tag = ?, Comments = ? WHERE ID = ?", "Tag", "Comments", "ID");
            this.oleDbDeleteCommand6 = Cmd(this.DBConnection, "DELETE FROM Equipment_Image WHERE ID = ?", "ID");
            this.DA_Image = Adapter("Equipment_Image", this.oleDbSelectCommand7, this.oleDbInsertCommand5, this.oleDbUpdateCommand6, this.oleDbDeleteCommand6);

            this.oleDbSelectCommand8 = Cmd(this.DBConnection, "SELECT Model, Description, Schematic FROM System_Model");
            this.DA_Model = Adapter("System_Model", this.oleDbSelectCommand8, null, null, null);

            this.oleDbInsertCommand2 = Cmd(this.DBConnection, "INSERT OR REPLACE INTO Event (ID, Equipment_ID, Subject, Status, Type, Created) VALUES (?, ?, ?, ?, ?, ?)", "ID", "Equipment_ID", "Subject", "Status", "Type", "Created");
            this.oleDbUpdateCommand3 = Cmd(this.DBConnection, "UPDATE Event SET Status = ? WHERE ID = ?", "Status", "ID");
            this.DA_Event = Adapter("Event", null, this.oleDbInsertCommand2, this.oleDbUpdateCommand3, null);

            this.oleDbInsertCommand = Cmd(this.DBConnection, "INSERT OR REPLACE INTO Event_Task (ID, Event_ID, Name, Status) VALUES (?, ?, ?, ?)", "ID", "Event_ID", "Name", "Status");
            this.oleDbUpdateCommand = Cmd(this.DBConnection, "UPDATE Event_Task SET Status = ? WHERE ID = ?", "Status", "ID");
            this.DA_Event_Task = Adapter("Event_Task", null, this.oleDbInsertCommand, this.oleDbUpdateCommand, null);

            this.oleDbInsertCommand4 = Cmd(this.DBConnection, "INSERT OR REPLACE INTO Event_Task_Document (ID, Task_ID, Event_ID, Name, Status) VALUES (?, ?, ?, ?, ?)", "ID", "Task_ID", "Event_ID", "Name", "Status");
            this.oleDbUpdateCommand5 = Cmd(this.DBConnection, "UPDATE Event_Task_Document SET Status = ? WHERE ID = ?", "Status", "ID");
            this.DA_Document = Adapter("Event_Task_Document", null, this.oleDbInsertCommand4, this.oleDbUpdateCommand5, null);

            this.oleDbInsertCommand1 = Cmd(this.DBConnection, "INSERT OR REPLACE INTO Event_Task_Document_Attribute (Document_ID, ID, Section_ID, Section_Name, Name, Public_Description, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text, Event_ID) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                "Document_ID", "ID", "Section_ID", "Section_Name", "Name", "Public_Description", "DataType", "Value", "Required", "ReadOnly", "ImageEnabled", "LookUpSet", "KB_LINK", "SOP_Text", "Event_ID");
            this.oleDbUpdateCommand2 = Cmd(this.DBConnection, "UPDATE Event_Task_Document_Attribute SET Value = ? WHERE Document_ID = ? AND ID = ?", "Value", "Document_ID", "ID");
            this.DA_Document_Attributes = Adapter("Event_Task_Document_Attribute", null, this.oleDbInsertCommand1, this.oleDbUpdateCommand2, null);

            // Sections are the distinct sections of the document's checklist.
            this.oleDbSelectCommand6 = Cmd(this.DBConnection, "SELECT DISTINCT Section_ID, Section_Name FROM Event_Task_Document_Attribute WHERE Document_ID = ? ORDER BY Section_ID", "Document_ID");
            this.DA_Sections = Adapter("Event_Task_Document_Section", this.oleDbSelectCommand6, null, null, null);

            this.oleDbCommand10 = Cmd(this.DBConnection, "SELECT Document_ID, Attribute_ID, Image_ID, Comments FROM Event_Task_Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ?", "Document_ID", "Attribute_ID");
            this.oleDbCommand11 = Cmd(this.DBConnection, "INSERT INTO Event_Task_Document_Attribute_Image (Document_ID, Attribute_ID, Image_ID, Comments) VALUES (?, ?, ?, ?)", "Document_ID", "Attribute_ID", "Image_ID", "Comments");
            this.oleDbCommand5 = Cmd(this.DBConnection, "UPDATE Event_Task_Document_Attribute_Image SET Comments = ? WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Comments", "Document_ID", "Attribute_ID", "Image_ID");
            this.oleDbCommand6 = Cmd(this.DBConnection, "DELETE FROM Event_Task_Document_Attribute_Image WHERE Document_ID = ? AND Attribute_ID = ? AND Image_ID = ?", "Document_ID", "Attribute_ID", "Image_ID");
            this.DA_Document_Attributes_Images = Adapter("Event_Task_Document_Attribute_Image", this.oleDbCommand10, this.oleDbCommand11, this.oleDbCommand5, this.oleDbCommand6);

            //====================================================================================
            // Page 0: receipt type
            //====================================================================================
            this.xtraTabControl1 = new XtraTabControl { Name = "xtraTabControl1", Dock = DockStyle.Fill };
            this.xtraTabPage1 = new XtraTabPage { Name = "xtraTabPage1", Text = "Receipt Type" };
            this.ReceiptType = new ImageListBoxControl { Name = "ReceiptType", Dock = DockStyle.Fill };
            this.ReceiptType.DataSource = this.DS_Receipt.Receipt_Type;
            this.ReceiptType.DisplayMember = "Name";
            this.ReceiptType.ValueMember = "ID";
            this.simpleButton1 = NewButton("simpleButton1", "Next", DockStyle.Bottom, this.simpleButton1_Click);
            this.xtraTabPage1.Controls.Add(this.ReceiptType);
            this.xtraTabPage1.Controls.Add(this.simpleButton1);

            //====================================================================================
            // Page 1: serial search
            //====================================================================================
            this.xtraTabPage2 = new XtraTabPage { Name = "xtraTabPage2", Text = "Machine" };
            this.groupControl1 = new GroupControl { Name = "groupControl1", Text = "Serial Number", Dock = DockStyle.Top, Height = 56 };
            this.labelControl1 = new LabelControl { Name = "labelControl1", Text = "Serial", Location = new System.Drawing.Point(8, 24) };
            this.SerialSearch = new TextEdit { Name = "SerialSearch", Location = new System.Drawing.Point(60, 22), Width = 240 };
            this.SerialSearch.KeyPress += this.SerialSearch_KeyPress;
            this.simpleButton2 = NewButton("simpleButton2", "Search", DockStyle.None, this.simpleButton2_Click);
            this.simpleButton2.Location = new System.Drawing.Point(310, 20);
            this.groupControl1.Controls.AddRange(new Control[] { this.labelControl1, this.SerialSearch, this.simpleButton2 });
            this.gridControl2 = new DevExpress.XtraGrid.GridControl { Name = "gridControl2", Dock = DockStyle.Fill };
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gridView2" };
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridColumn2 = new GridColumn { Name = "gridColumn2", FieldName = "ID", Caption = "Serial", Visible = true };
            this.gridColumn3 = new GridColumn { Name = "gridColumn3", FieldName = "Model", Visible = true };
            this.gridView2.Columns.AddRange(new[] { this.gridColumn2, this.gridColumn3, new GridColumn { FieldName = "Description", Visible = true }, new GridColumn { FieldName = "Customer", Visible = true } });
            this.gridControl2.MainView = this.gridView2;
            this.simpleButton3 = NewButton("simpleButton3", "Generate Receipt", DockStyle.Bottom, this.simpleButton3_Click);
            this.xtraTabPage2.Controls.Add(this.gridControl2);
            this.xtraTabPage2.Controls.Add(this.groupControl1);
            this.xtraTabPage2.Controls.Add(this.simpleButton3);

            //====================================================================================
            // Page 2: photographs of the six sides and others, the model's schematic
            //====================================================================================
            this.IMAGES = new XtraTabPage { Name = "IMAGES", Text = "Images" };
            this.panel1 = new Panel { Name = "panel1", Dock = DockStyle.Left, Width = 160 };
            this.Left = NewButton("Left", "Left", DockStyle.Top, this.MachineImage_Click);
            this.Right = NewButton("Right", "Right", DockStyle.Top, this.MachineImage_Click);
            this.Front = NewButton("Front", "Front", DockStyle.Top, this.MachineImage_Click);
            this.Rear = NewButton("Rear", "Rear", DockStyle.Top, this.MachineImage_Click);
            this.Rear.Paint += this.Rear_Paint;
            this.SerialPlate = NewButton("SerialPlate", "Serial Plate", DockStyle.Top, this.MachineImage_Click);
            this.Overview = NewButton("Overview", "Overview", DockStyle.Top, this.MachineImage_Click);
            this.Overview.Tag = string.Empty;
            this.OtherImages = NewButton("OtherImages", "Other", DockStyle.Top, this.OtherImages_Click);
            this.OtherImages.Tag = string.Empty;
            this.panel1.Controls.AddRange(new Control[] { this.OtherImages, this.Overview, this.SerialPlate, this.Rear, this.Front, this.Right, this.Left });
            this.panel2 = new Panel { Name = "panel2", Dock = DockStyle.Bottom, Height = 40 };
            this.Skip = NewButton("Skip", "Skip", DockStyle.None, this.Skip_Click);
            this.Skip.Location = new System.Drawing.Point(8, 6);
            this.Btn_Next3 = NewButton("Btn_Next3", "Next", DockStyle.None, this.Btn_Next3_Click);
            this.Btn_Next3.Visible = false;
            this.panel2.Controls.AddRange(new Control[] { this.Skip, this.Btn_Next3 });
            this.pictureEdit1 = new PictureEdit { Name = "pictureEdit1", Dock = DockStyle.Fill };
            this.IMAGES.Controls.AddRange(new Control[] { this.pictureEdit1, this.panel1, this.panel2 });

            //====================================================================================
            // Page 3: the checklist in sections, with the procedure panel
            //====================================================================================
            this.DOCUMENT = new XtraTabPage { Name = "DOCUMENT", Text = "Document" };
            this.windowsUIButtonPanel1 = new WindowsUIButtonPanel { Name = "windowsUIButtonPanel1", Dock = DockStyle.Top, Height = 40 };
            this.windowsUIButtonPanel1.ButtonClick += this.windowsUIButtonPanel1_ButtonClick;
            // Buttons by visible index: 0 back to the receipt type, 1 the machine's photos; the
            // check button opens and closes the procedure panel.
            this.windowsUIButtonPanel3 = new WindowsUIButtonPanel { Name = "windowsUIButtonPanel3", Dock = DockStyle.Bottom, Height = 40 };
            this.windowsUIButtonPanel3.Buttons.AddRange(new WindowsUIButton("Receipt", ButtonStyle.PushButton), new WindowsUIButton("Photos", ButtonStyle.PushButton), new WindowsUIButton("Procedure", ButtonStyle.CheckButton));
            this.windowsUIButtonPanel3.ButtonClick += this.windowsUIButtonPanel3_ButtonClick;
            this.windowsUIButtonPanel3.ButtonChecked += this.windowsUIButtonPanel3_ButtonChecked;
            this.windowsUIButtonPanel3.ButtonUnchecked += this.windowsUIButtonPanel3_ButtonUnchecked;
            this.panel3 = new Panel { Name = "panel3", Dock = DockStyle.Bottom, Height = 40 };
            this.simpleButton5 = NewButton("simpleButton5", "Back", DockStyle.Left, this.simpleButton5_Click);
            this.simpleButton4 = NewButton("simpleButton4", "Next", DockStyle.Right, this.simpleButton4_Click);
            this.simpleButton7 = NewButton("simpleButton7", "Finish", DockStyle.Right, this.simpleButton7_Click);
            this.panel3.Controls.AddRange(new Control[] { this.simpleButton5, this.simpleButton4, this.simpleButton7 });

            this.splitContainerControl1 = new SplitContainerControl { Name = "splitContainerControl1", Dock = DockStyle.Fill };
            this.gridControl4 = new DevExpress.XtraGrid.GridControl { Name = "gridControl4", Dock = DockStyle.Fill };
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gridView3" };
            this.gridView3.OptionsView.ShowViewCaption = true;
            this.colName = new GridColumn { Name = "colName", FieldName = "Name", Visible = true };
            this.colName.OptionsColumn.AllowEdit = false;
            this.colPublic_Description = new GridColumn { Name = "colPublic_Description", FieldName = "Public_Description", Caption = "Description", Visible = true };
            this.colPublic_Description.OptionsColumn.AllowEdit = false;
            this.colValue = new GridColumn { Name = "colValue", FieldName = "Value", Visible = true, Width = 150 };
            this.CAMCOL = new GridColumn { Name = "CAMCOL", FieldName = "CAMCOL", Caption = " ", UnboundType = DevExpress.Data.UnboundColumnType.String, Visible = true, Width = 40 };
            this.SOPCOL = new GridColumn { Name = "SOPCOL", FieldName = "SOPCOL", Caption = " ", UnboundType = DevExpress.Data.UnboundColumnType.String, Visible = true, Width = 40 };
            this.gridView3.Columns.AddRange(new[] { this.colName, this.colPublic_Description, this.colValue, this.CAMCOL, this.SOPCOL });
            this.gridView3.CustomRowCellEdit += this.gridView3_CustomRowCellEdit;
            this.gridView3.ShowingEditor += this.gridView3_ShowingEditor;
            this.gridView3.FocusedRowChanged += this.gridView3_FocusedRowChanged;
            this.gridView3.RowUpdated += this.gridView3_RowUpdated;
            this.gridControl4.MainView = this.gridView3;
            this.gridControl4.DataSource = this.DS_Receipt;
            this.gridControl4.DataMember = "Event_Task_Document_Attribute";

            // The value editors the DataType codes pick (gridView3_CustomRowCellEdit).
            this.GTextEdit = new RepositoryItemTextEdit();
            this.GHyperLinkEdit = new RepositoryItemHyperLinkEdit();
            this.GHyperLinkEdit.OpenLink += this.GHyperLinkEdit_OpenLink;
            this.GMemoEdit = new RepositoryItemMemoEdit();
            this.GMemoEdit.DoubleClick += this.GMemoEdit_DoubleClick;
            this.GMemoExEdit = new RepositoryItemMemoExEdit();
            this.GRichTextEdit = new RepositoryItemRichTextEdit();
            this.GDateEdit = new RepositoryItemDateEdit();
            this.GTimeEdit = new RepositoryItemTimeEdit();
            this.GTimeEdit.ButtonClick += this.GTimeEdit_ButtonClick;
            this.GTimeEdit.EditValueChanging += this.GTimeEdit_EditValueChanging;
            this.GCalcEdit = new RepositoryItemCalcEdit();
            this.GSpinEdit = new RepositoryItemSpinEdit();
            this.GTrackBar = new RepositoryItemTrackBar();
            this.GCheckEdit = new RepositoryItemCheckEdit();
            this.GCheckEdit.EditValueChanged += this.repositoryItemToggleSwitch1_EditValueChanged;
            this.GToggleSwitch = new RepositoryItemToggleSwitch();
            this.GToggleSwitch.EditValueChanged += this.repositoryItemToggleSwitch1_EditValueChanged;
            this.GLookUpEdit = new RepositoryItemLookUpEdit { DataSource = this.DS_Receipt.SYSTEM_LookupSet, DisplayMember = "Description", ValueMember = "Value" };
            this.GLookUpEdit.QueryPopUp += this.GLookUpEdit_QueryPopUp;
            this.GLookUpEdit.CloseUp += this.GLookUpEdit_CloseUp;
            this.GMultiChoice1 = Buttons("OK", "N/A");
            this.GMultiChoice1.ButtonClick += this.GMultiChoice1_ButtonClick;
            this.GPDIMultiChoice = Buttons("Pass", "Fail");
            this.GPDIMultiChoice.ButtonClick += this.GPDIMultiChoice_ButtonClick;
            this.GSig = new RepositoryItemImageComboBox { SmallImages = this.imageList1 };
            // Button 0 takes a photo of the row, button 1 a signature.
            this.CamBTN = Buttons("Photo", "Sign");
            this.CamBTN.ButtonClick += this.Camera_ButtonClick;
            this.SOPLink = Buttons("SOP");
            this.SOPLink.ButtonClick += this.SOPLink_ButtonClick;
            this.gridControl4.RepositoryItems.AddRange(new RepositoryItem[] { this.GTextEdit, this.GHyperLinkEdit, this.GMemoEdit, this.GMemoExEdit, this.GRichTextEdit, this.GDateEdit, this.GTimeEdit, this.GCalcEdit, this.GSpinEdit, this.GTrackBar, this.GCheckEdit, this.GToggleSwitch, this.GLookUpEdit, this.GMultiChoice1, this.GPDIMultiChoice, this.GSig, this.CamBTN, this.SOPLink });

            // The procedure panel: 0 SOP text, 1 article, 2 PDF, 3 spreadsheet, 4 Word, 5 web, 6 video.
            this.xtraTabControl3 = new XtraTabControl { Name = "xtraTabControl3", Dock = DockStyle.Fill };
            this.SOP_Text = new DevExpress.XtraRichEdit.RichEditControl { Name = "SOP_Text", Dock = DockStyle.Fill };
            this.richEditControl1 = new DevExpress.XtraRichEdit.RichEditControl { Name = "richEditControl1", Dock = DockStyle.Fill };
            this.panelControl16 = new PanelControl { Name = "panelControl16", Dock = DockStyle.Top, Height = 60 };
            this.Lab_Category = new LabelControl { Name = "Lab_Category", Location = new System.Drawing.Point(4, 4) };
            this.lab_Type = new LabelControl { Name = "lab_Type", Location = new System.Drawing.Point(160, 4) };
            this.lab_Subject = new LabelControl { Name = "lab_Subject", Location = new System.Drawing.Point(4, 22) };
            this.lab_Ref = new LabelControl { Name = "lab_Ref", Location = new System.Drawing.Point(4, 40) };
            this.lab_Published = new LabelControl { Name = "lab_Published", Location = new System.Drawing.Point(160, 40) };
            this.panelControl16.Controls.AddRange(new Control[] { this.Lab_Category, this.lab_Type, this.lab_Subject, this.lab_Ref, this.lab_Published });
            this.pdfViewer1 = new DevExpress.XtraPdfViewer.PdfViewer { Name = "pdfViewer1", Dock = DockStyle.Fill };
            this.pdfViewer1.ZoomChanged += this.pdfViewer1_ZoomChanged;
            this.pdfViewer1.ScrollPositionChanged += this.pdfViewer1_ScrollPositionChanged;
            this.pdfViewer1.CurrentPageChanged += this.pdfViewer1_CurrentPageChanged;
            this.spreadsheetControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetControl { Name = "spreadsheetControl1", Dock = DockStyle.Fill };
            this.webBrowser1 = new WebBrowser { Name = "webBrowser1", Dock = DockStyle.Fill };
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer { Name = "axWindowsMediaPlayer1", Dock = DockStyle.Fill };
            this.xtraTabPage17 = Page("xtraTabPage17", this.SOP_Text);
            this.xtraTabPage18 = Page("xtraTabPage18", this.richEditControl1, this.panelControl16);
            this.xtraTabPage19 = Page("xtraTabPage19", this.pdfViewer1);
            this.xtraTabPage20 = Page("xtraTabPage20", this.spreadsheetControl1);
            this.xtraTabPage21 = Page("xtraTabPage21");
            this.xtraTabPage22 = Page("xtraTabPage22", this.webBrowser1);
            this.xtraTabPage16 = Page("xtraTabPage16", this.axWindowsMediaPlayer1);
            this.xtraTabControl3.TabPages.AddRange(this.xtraTabPage17, this.xtraTabPage18, this.xtraTabPage19, this.xtraTabPage20, this.xtraTabPage21, this.xtraTabPage22, this.xtraTabPage16);
            ArticleOrWord(this.xtraTabControl3, this.richEditControl1, this.xtraTabPage18);
            this.progressPanel2 = new DevExpress.XtraWaitForm.ProgressPanel { Name = "progressPanel2", Dock = DockStyle.Top, Visible = false };
            this.splitContainerControl1.Panel1.Controls.Add(this.gridControl4);
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl3);
            this.splitContainerControl1.Panel2.Controls.Add(this.progressPanel2);
            this.splitContainerControl1.Collapsed = true;
            this.DOCUMENT.Controls.AddRange(new Control[] { this.splitContainerControl1, this.windowsUIButtonPanel1, this.panel3, this.windowsUIButtonPanel3 });

            //====================================================================================
            // Page 4: submit
            //====================================================================================
            this.Submit = new XtraTabPage { Name = "Submit", Text = "Submit" };
            this.memoEdit1 = new MemoEdit { Name = "memoEdit1", Dock = DockStyle.Fill, Text = "The receipt is complete. Submit sends it to the server." };
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel { Name = "progressPanel1", Dock = DockStyle.Top };
            this.labelControl2 = new LabelControl { Name = "labelControl2", Dock = DockStyle.Top };
            this.simpleButton6 = NewButton("simpleButton6", "Submit", DockStyle.Bottom, this.simpleButton6_Click);
            this.Submit.Controls.AddRange(new Control[] { this.memoEdit1, this.labelControl2, this.progressPanel1, this.simpleButton6 });

            this.xtraTabControl1.TabPages.AddRange(this.xtraTabPage1, this.xtraTabPage2, this.IMAGES, this.DOCUMENT, this.Submit);
            this.xtraTabControl1.SelectedPageChanged += this.xtraTabControl1_SelectedPageChanged;
            this.xtraTabControl1.Resize += this.xtraTabControl1_Resize;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "MachineReceipt";
            this.Size = new System.Drawing.Size(900, 600);
        }

        private static SimpleButton NewButton(string name, string text, DockStyle dock, System.EventHandler click)
        {
            SimpleButton b = new SimpleButton { Name = name, Text = text, Dock = dock, Height = 36, Width = 140 };
            b.Click += click;
            return b;
        }

        private static XtraTabPage Page(string name, params Control[] controls)
        {
            XtraTabPage page = new XtraTabPage { Name = name };
            page.Controls.AddRange(controls);
            return page;
        }
    }
}
