/*
 * Shows one document's attributes in an editable grid, filling a typed dataset through OLE DB
 * adapters keyed by the document id passed to the constructor. The constructor loads the document,
 * its attributes and the lookup sets, then turns jpg files in an Images folder under the
 * application path into image-combo items for rows whose DataType is 999. While the grid draws,
 * gridView3_CustomRowCellEdit picks an editor for each row from its DataType column, and for date
 * and boolean types rewrites the stored value into the type that editor binds to.
 * gridView3_ShowingEditor blocks editing of rows flagged ReadOnly, and a double-click on a memo
 * cell opens a text dialog and then saves every pending attribute change through
 * DA_Document_Attributes. DownloadFile copies a local or http source into a temp folder, reusing a
 * copy already there. The application path and temp folder come from the AppDomain data slots
 * "AppPath" and "TempDirectory".
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using System.ComponentModel;

namespace RalvaLio
{
    public partial class FRM_EJob_DocView : DevExpress.XtraEditors.XtraForm
    {

        private IContainer components;
        private System.Data.OleDb.OleDbConnection DbConnection;
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
        private System.Data.OleDb.OleDbDataAdapter DA_Document;
        private System.Data.OleDb.OleDbCommand oleDbCommand5;
        private System.Data.OleDb.OleDbCommand oleDbCommand6;
        private System.Data.OleDb.OleDbCommand oleDbCommand7;
        private System.Data.OleDb.OleDbCommand oleDbCommand8;
        private DS_Job DS_Job;
        private PanelControl panelControl2;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton1;
        private System.Data.OleDb.OleDbDataAdapter DA_Lookup;
        private System.Data.OleDb.OleDbCommand oleDbCommand12;
        private System.Data.OleDb.OleDbCommand oleDbCommand13;
        private System.Data.OleDb.OleDbCommand oleDbCommand14;
        private System.Data.OleDb.OleDbCommand oleDbCommand15;
        private ImageList imageList1;
        private System.Data.OleDb.OleDbDataAdapter DA_Image;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand7;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
        private SplitContainerControl splitContainerControl1;
        private GridControl gridControl4;
        private GridView gridView3;
        private GridColumn colName;
        private GridColumn colDocument_ID;
        private GridColumn colPublic_Description;
        private GridColumn colSection_ID;
        private GridColumn colSection_Name;
        private GridColumn colSection_Index;
        private GridColumn colDataType;
        private GridColumn colValue;
        private GridColumn colIndex;
        private GridColumn colRequired;
        private GridColumn colImage_Enabled;
        private GridColumn colImage;
        private GridColumn CAMCOL;
        private GridColumn SOPCOL;
        private GridColumn colLookUpSet;
        private RepositoryItemTextEdit GTextEdit;
        private RepositoryItemMemoEdit GMemoEdit;
        private RepositoryItemRichTextEdit GRichTextEdit;
        private RepositoryItemMRUEdit GMRUEdit;
        private RepositoryItemMemoExEdit GMemoExEdit;
        private RepositoryItemCalcEdit GCalcEdit;
        private RepositoryItemSpinEdit GSpinEdit;
        private RepositoryItemDateEdit GDateEdit;
        private RepositoryItemTimeEdit GTimeEdit;
        private RepositoryItemCheckEdit GCheckEdit;
        private RepositoryItemComboBox GComboBox;
        private RepositoryItemLookUpEdit GLookUpEdit;
        private RepositoryItemToggleSwitch GToggleSwitch;
        private RepositoryItemTrackBar GTrackBar;
        private RepositoryItemImageEdit GImageEdit;
        private RepositoryItemPictureEdit GPictureEdit;
        private RepositoryItemHyperLinkEdit GHyperLinkEdit;
        private RepositoryItemButtonEdit CamBTN;
        private RepositoryItemButtonEdit GMultiChoice1;
        private RepositoryItemPictureEdit GSignature;
        private RepositoryItemImageComboBox GSig;
        private RepositoryItemTextEdit GTimeEdit2;
        private RepositoryItemButtonEdit SOPLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GPDIMultiChoice;
        private XtraTabControl xtraTabControl3;
        private XtraTabPage xtraTabPage16;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private XtraTabPage xtraTabPage17;
        private DevExpress.XtraRichEdit.RichEditControl SOP_Text;
        private XtraTabPage xtraTabPage18;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private PanelControl panelControl16;
        private LabelControl labelControl16;
        private LabelControl Lab_Category;
        private LabelControl labelControl18;
        private LabelControl lab_Published;
        private LabelControl labelControl19;
        private LabelControl labelControl20;
        private LabelControl labelControl21;
        private LabelControl lab_Subject;
        private LabelControl lab_Ref;
        private LabelControl lab_Type;
        private XtraTabPage xtraTabPage19;
        private DevExpress.XtraPdfViewer.PdfViewer pdfViewer1;
        private XtraTabPage xtraTabPage20;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;
        private XtraTabPage xtraTabPage21;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl3;
        private XtraTabPage xtraTabPage22;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attribute_Image;
        private System.Data.OleDb.OleDbCommand oleDbCommand36;
        private System.Data.OleDb.OleDbCommand oleDbCommand37;
        private System.Data.OleDb.OleDbCommand oleDbCommand34;
        private System.Data.OleDb.OleDbCommand oleDbCommand38;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        /// <summary>
        /// Extension lists that DownloadFile checks against Path.GetExtension after ToUpper, so
        /// each entry is upper case with its leading dot. Only http sources are filtered by them;
        /// local paths are copied whatever their extension.
        /// </summary>
        string[] Excel = new string[] { ".XLS", ".XLSX", ".XLSB" };
        string[] Pdf = new string[] { ".PDF" };
        string[] Word = new string[] { ".RTF", ".DOCX", ".DOC", ".ODT", ".TXT", ".EPUB" };



        /// <summary>
        /// Doc feeds the "ID" parameter of the document query and the "Document_ID" parameter of
        /// the attribute query. Both must be set before Fill, so both tables hold only this
        /// document's rows. DA_Lookup has no parameter here and loads the lookup sets that
        /// gridView3_CustomRowCellEdit filters later.
        /// </summary>
        public FRM_EJob_DocView(string Doc)
        {
            InitializeComponent();

            DA_Document.SelectCommand.Parameters["ID"].Value = Doc;
            DA_Document_Attributes.SelectCommand.Parameters["Document_ID"].Value = Doc;

            DA_Document.Fill(DS_Job);
            DA_Document_Attributes.Fill(DS_Job);
            DA_Lookup.Fill(DS_Job);

            gridView3.ExpandAllGroups();
            gridView3.BeginDataUpdate();
            // Clearing the list first makes image positions start at zero, so Images.Count - 1
            // below is always the index of the bitmap just added.
            imageList1.Images.Clear();
            // Loops over visible row handles 0..RowCount-1, after groups are expanded, so rows
            // inside collapsed groups are not skipped. The loop variable is one-based only to
            // count rows; GetVisibleRowHandle takes i - 1. Group rows have no DataRow and are
            // skipped.
            for (int i = 1; i <= gridView3.RowCount; i++)
            {
                DataRow Fr = gridView3.GetDataRow(gridView3.GetVisibleRowHandle(i - 1));
                // The image list is keyed by the row's Value, so several rows with the same Value
                // add one bitmap and one combo item. For example, two rows with Value "A" give a
                // single image at index 0; rows with an empty Value are skipped.
                if (Fr != null && Fr["DataType"].ToString() == "999" && Fr["Value"].ToString() != string.Empty && !imageList1.Images.ContainsKey(Fr["Value"].ToString()))
                    if (File.Exists(string.Format("{0}\\Images\\{1}.jpg", AppDomain.CurrentDomain.GetData("AppPath"), Fr["Value"])))
                    {
                        imageList1.Images.Add(Fr["Value"].ToString(), new Bitmap(Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "Images", Fr["Value"] + ".jpg")));
                        // The item's Value is the row's stored Value, so a cell holding that text
                        // is shown with this image in the GSig editor.
                        DevExpress.XtraEditors.Controls.ImageComboBoxItem ImageItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem { Value = Fr["Value"], ImageIndex = imageList1.Images.Count - 1 };

                        GSig.Items.Add(ImageItem);

                    }

            }
            gridView3.EndDataUpdate();
        }

        /// <summary>
        /// Returns true only when Dest names a file that exists once the attempt ends. Any
        /// exception is swallowed, and the result comes solely from the existence check in finally.
        /// Dest is the temp folder plus the source's file name, so an existing file of that name is
        /// reused without copying again, and two sources sharing a file name share one copy.
        /// </summary>
        private bool DownloadFile(string Source, out string Dest)
        {
            bool DownloadSuccessful = false;
            Dest = string.Empty;
            try
            {
                // The temp folder is created first so that both the download and the copy have a
                // target directory.
                if (!Directory.Exists(AppDomain.CurrentDomain.GetData("TempDirectory").ToString())) { Directory.CreateDirectory(AppDomain.CurrentDomain.GetData("TempDirectory").ToString()); }
                // Any source containing "HTTP" in any case, including https, takes the web branch;
                // everything else is treated as a file path.
                if (Source.ToUpper().Contains("HTTP"))
                {
                    // The file name is the last '/' segment. For a source ending in
                    // /docs/report.pdf, the extension ".PDF" is in Pdf and Dest becomes
                    // TempDirectory\report.pdf. An extension in none of the three lists leaves
                    // Dest empty, and the method returns false.
                    string[] URL = Source.Split('/');
                    if (Pdf.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()) ||
                        Word.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()) ||
                        Excel.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()))
                    {
                        Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(URL[URL.Length - 1]));
                        if (!File.Exists(Dest))
                        {
                            // WebClient.DownloadFile blocks the calling thread until the file is
                            // written or the call throws.
                            using (WebClient webClient = new WebClient())
                            {
                                progressPanel2.Visible = true;
                                webClient.DownloadFile(Source, Dest);
                            }
                        }
                    }
                }
                else
                {
                    Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(Source));
                    if (!File.Exists(Dest))
                    {
                        // This copy runs only when Dest is absent, so the overwrite flag never
                        // replaces an existing copy.
                        File.Copy(Source, Dest, true);
                    }
                }

            }
            catch
            {
            }
            finally
            {
                // Dest is assigned before any transfer starts, so after a failure the check still
                // reports whether a file exists at that path. An empty Dest means a rejected http
                // extension.
                if (Dest != string.Empty) DownloadSuccessful = File.Exists(Dest);
            }
            return DownloadSuccessful;
        }

        /// <summary>
        /// Runs for each cell as it is drawn or edited. Value cells get an editor chosen from the
        /// row's DataType, and the CAMCOL and SOPCOL cells get per-row clones of shared button
        /// editors. Cloning keeps button visibility, masks and highlights from leaking into other
        /// rows that share the designer's repository item. Any exception, for example DataType text
        /// that does not parse, is caught and leaves whatever editor was already assigned.
        /// </summary>
        private void gridView3_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {

            try
            {
                // Group rows have no DataRow, so FR is null there and the first column access
                // throws into the catch.
                DataRow FR = gridView3.GetDataRow(e.RowHandle);
                if (e.Column.FieldName.ToUpper() == "VALUE")
                {


                    #region Value
                    // DataType holds integer text that is compared against the DataType enum's
                    // values; a type with no case here falls through without choosing an editor.
                    switch (int.Parse(FR["DataType"].ToString()))
                    {
                        case (int)DataType.Text:
                            e.RepositoryItem = GTextEdit;
                            if (FR["LookUpSet"] != DBNull.Value || FR["LookUpSet"].ToString() != string.Empty)
                            {
                                // The lookup set name has its single quotes doubled so that a name
                                // containing an apostrophe still forms a valid filter string. The
                                // filter is set on the shared DefaultView and stays set after this
                                // call.
                                this.DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter = string.Format("LookupSet ='{0}'", FR["LookUpSet"].ToString().Replace("'", "''"));
                                DataTable L = this.DS_Job.Tables["SYSTEM_LookupSet"].DefaultView.ToTable();
                                if (L != null && L.Rows.Count > 0)
                                {
                                    // Only the first matching lookup row is used. Its Value serves
                                    // as both the edit mask and the custom edit format, and its
                                    // Description must parse as a boolean for SaveLiteral. When it
                                    // does not parse, the exception is caught and GTextEdit stays
                                    // assigned.
                                    DataRow R = L.Rows[0];
                                    if (R != null)
                                    {
                                        // Cloned so that this row's mask does not change every
                                        // other text cell that uses GTextEdit.
                                        RepositoryItemTextEdit Edit = (RepositoryItemTextEdit)GTextEdit.Clone();
                                        Edit.Mask.EditMask = R["Value"].ToString();
                                        Edit.Mask.SaveLiteral = bool.Parse( R["Description"].ToString());
                                        Edit.EditFormat.FormatString = R["Value"].ToString();
                                        Edit.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;

                                        e.RepositoryItem = Edit;
                                    }
                                }
                            }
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
                            DateTime ParsedDate;
                            // A stored string that parses as a date is written back as a DateTime
                            // so the date editor can bind to it. This runs while the cell is being
                            // drawn, so the row is written only when its text changes.
                            if (e.CellValue.ToString() != string.Empty && (DateTime.TryParse(e.CellValue.ToString(), out ParsedDate)) && ParsedDate.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = ParsedDate;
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
                            // Check and toggle editors need a real boolean, so an empty value is
                            // stored as false and any other value must parse as "True" or "False".
                            // Other text throws before the data update begins, and the catch then
                            // leaves the default editor. The row is written only when its text
                            // changes, as this runs while the cell is being drawn.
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
                            // The cloned buttons mark the choice whose caption equals the stored
                            // Value, ignoring case, in bold blue, and draw every other button in
                            // regular black. For example, Value "yes" highlights a button
                            // captioned "Yes"; a Value matching no caption leaves all buttons
                            // plain.
                            RepositoryItemButtonEdit MuBtn1 = (RepositoryItemButtonEdit)GMultiChoice1.Clone();
                            foreach (EditorButton B in MuBtn1.Buttons)
                            {
                                if (FR["Value"].ToString().ToUpper() == B.Caption.ToUpper())
                                {
                                    B.Appearance.ForeColor = Color.Blue;
                                    B.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    B.Appearance.ForeColor = Color.Black;
                                    B.Appearance.FontStyleDelta = FontStyle.Regular;
                                }


                            }
                            e.RepositoryItem = MuBtn1;
                            break;


                        case (int)DataType.PDIRadio:
                            // Same highlighting as the Radio case, applied to a clone of the PDI
                            // button set.
                            RepositoryItemButtonEdit MuBtn = (RepositoryItemButtonEdit)GPDIMultiChoice.Clone();
                            foreach (EditorButton B in MuBtn.Buttons)
                            {
                                if (FR["Value"].ToString().ToUpper() == B.Caption.ToUpper())
                                {
                                    B.Appearance.ForeColor = Color.Blue;
                                    B.Appearance.FontStyleDelta = FontStyle.Bold;
                                }
                                else
                                {
                                    B.Appearance.ForeColor = Color.Black;
                                    B.Appearance.FontStyleDelta = FontStyle.Regular;
                                }


                            }
                            e.RepositoryItem = MuBtn;
                            break;


                        case (int)DataType.Signature:
                            e.RepositoryItem = GSig;
                            break;

                    }

                    // Whatever editor was chosen above gets the column's current visible width as
                    // its best-fit width.
                    e.RepositoryItem.BestFitWidth = e.Column.VisibleWidth;
                    

                    #endregion
                }
                else if (e.Column.Name.ToUpper() == "CAMCOL")
                {
                    // Both buttons start hidden and disabled, then at most one is turned on.
                    // Button 1 is shown for Signature rows, and button 0 for other rows whose
                    // ImageEnabled cell parses as true. An ImageEnabled value that is not "True"
                    // or "False" throws, and the catch leaves the cell's previous editor.
                    RepositoryItemButtonEdit CamBtn1 = (RepositoryItemButtonEdit)CamBTN.Clone();
                    CamBtn1.Buttons[0].Visible = false;
                    CamBtn1.Buttons[0].Enabled = false;

                    CamBtn1.Buttons[1].Visible = false;
                    CamBtn1.Buttons[1].Enabled = false;


                    if (int.Parse(FR["DataType"].ToString()) == (int)DataType.Signature)
                    {
                        CamBtn1.Buttons[1].Visible = true;
                        CamBtn1.Buttons[1].Enabled = true;
                    }

                    else
                    {
                        if (bool.Parse(gridView3.GetRowCellValue(e.RowHandle, "ImageEnabled").ToString()))
                        {
                            CamBtn1.Buttons[0].Visible = true;
                            CamBtn1.Buttons[0].Enabled = true;
                        }
                    }


                    e.RepositoryItem = CamBtn1;
                }
                else if (e.Column.Name.ToUpper() == "SOPCOL")
                {
                    RepositoryItemButtonEdit LinkBtn = (RepositoryItemButtonEdit)SOPLink.Clone();
                    // The link button is visible when either KB_LINK or SOP_Text holds a value. It
                    // is always enabled, so its visibility alone decides whether it can be
                    // clicked.
                    if (FR["KB_LINK"] != DBNull.Value || FR["SOP_Text"] != DBNull.Value)
                    {
                        LinkBtn.Buttons[0].Visible = true;
                    }
                    else
                    {
                        LinkBtn.Buttons[0].Visible = false;
                    }
                    LinkBtn.Buttons[0].Enabled = true;
                    e.RepositoryItem = LinkBtn;
                }

            }
            catch (Exception) { }

        }

        /// <summary>
        /// Cancels opening the editor when the focused row's ReadOnly value parses as true. A
        /// missing or unparsable ReadOnly value throws inside the try, e.Cancel stays false, and
        /// the editor opens.
        /// </summary>
        private void gridView3_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                DataRow FR = gridView3.GetFocusedDataRow();
                if (FR != null)
                {
                    e.Cancel = bool.Parse( FR["ReadOnly"].ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// The body is empty, so row heights stay at the grid's own calculation.
        /// </summary>
        private void gridView3_CalcRowHeight(object sender, DevExpress.XtraGrid.Views.Grid.RowHeightEventArgs e)
        {
        }

        /// <summary>
        /// The sender is the active memo editor. Its text is copied into a modal dialog and written
        /// back only when the dialog returns OK. A null EditValue throws on ToString and is
        /// reported through the message box.
        /// </summary>
        private void GMemoEdit_DoubleClick(object sender, EventArgs e)
        {

            FRM_TextEdit Txt = null;

            try
            {

                Txt = new FRM_TextEdit();
                Txt.richEditControl1.Text = (sender as BaseEdit).EditValue.ToString();
                if (Txt.ShowDialog() == DialogResult.OK)
                {
                    (sender as BaseEdit).EditValue = Txt.richEditControl1.Text;
                }

                // PostEditor pushes the editor's value into the DataRow before the adapter runs;
                // without it the edited text would not be in DS_Job yet. Update runs even when the
                // dialog was cancelled, so any other pending attribute changes in DS_Job are saved
                // too.
                gridView3.PostEditor();
                DA_Document_Attributes.Update(DS_Job);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving text\r\nError: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The dialog is disposed in finally, so it is released whether saving succeeds or
                // fails.
                if (Txt != null) Txt.Dispose();
            }
        }

    }
}
