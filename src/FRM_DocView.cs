/*
 * Shows one document's attribute rows in a grid and gives each Value cell an editor that fits its
 * row. The constructor loads the shared DS_Event dataset through three adapters, keyed by the
 * document id passed in. It then preloads a JPEG into imageList1, with a matching GSig item, for
 * each row whose DataType text is 999. While the grid works, gridView3_CustomRowCellEdit picks
 * each Value cell's editor from the row's DataType and builds per-row button editors for the
 * CAMCOL and SOPCOL columns, and gridView3_ShowingEditor blocks rows flagged ReadOnly. A memo
 * double-click edits text in a dialog and saves through DA_Document_Attributes; DownloadFile
 * copies or fetches a file into the temp directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using System.Data.OleDb;
using DevExpress.Spreadsheet;

namespace RalvaLio
{
    public partial class FRM_DocView : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private System.Data.OleDb.OleDbConnection DbConnection;
        /// <summary>
        /// Loads the attribute rows for the id placed in its Document_ID parameter. Its Update
        /// writes DS_Event changes back after the memo dialog.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
        /// <summary>
        /// Loads the document record itself, filtered by the ID parameter that the constructor
        /// sets.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Document;
        private System.Data.OleDb.OleDbCommand oleDbCommand5;
        private System.Data.OleDb.OleDbCommand oleDbCommand6;
        private System.Data.OleDb.OleDbCommand oleDbCommand7;
        private System.Data.OleDb.OleDbCommand oleDbCommand8;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        /// <summary>
        /// Fills the lookup-set table that Text cells read masks from; no parameter is set on it
        /// here before Fill.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_Lookup;
        private System.Data.OleDb.OleDbCommand oleDbCommand12;
        private System.Data.OleDb.OleDbCommand oleDbCommand13;
        private System.Data.OleDb.OleDbCommand oleDbCommand14;
        private System.Data.OleDb.OleDbCommand oleDbCommand15;
        /// <summary>
        /// Holds the preloaded bitmaps keyed by their Value text. GSig items point into it by
        /// position, so entries are only appended after the constructor clears it.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Data.OleDb.OleDbDataAdapter DA_Image;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand7;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl gridControl4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colDocument_ID;
        private DevExpress.XtraGrid.Columns.GridColumn colPublic_Description;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_ID;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_Name;
        private DevExpress.XtraGrid.Columns.GridColumn colSection_Index;
        private DevExpress.XtraGrid.Columns.GridColumn colDataType;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colIndex;
        private DevExpress.XtraGrid.Columns.GridColumn colRequired;
        private DevExpress.XtraGrid.Columns.GridColumn colImage_Enabled;
        private DevExpress.XtraGrid.Columns.GridColumn colImage;
        /// <summary>
        /// Matched by Name, not FieldName, in gridView3_CustomRowCellEdit, so renaming the column
        /// changes which cells get camera buttons.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn CAMCOL;
        /// <summary>
        /// Matched by Name in gridView3_CustomRowCellEdit to give each row its own SOP link button.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn SOPCOL;
        private DevExpress.XtraGrid.Columns.GridColumn colLookUpSet;
        /// <summary>
        /// Template for Text cells; it is cloned when a row names a lookup set, so one row's mask
        /// does not spread to the others.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit GTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit GMemoEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit GRichTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit GMRUEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit GMemoExEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit GCalcEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit GSpinEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit GDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit GTimeEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit GCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox GComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit GLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch GToggleSwitch;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar GTrackBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit GImageEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit GPictureEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit GHyperLinkEdit;
        /// <summary>
        /// Template with at least two buttons: button 0 serves rows with ImageEnabled true and
        /// button 1 serves signature rows. Each cell gets its own clone.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit CamBTN;
        /// <summary>
        /// Cloned per cell so the caption matching the row's Value can be highlighted without
        /// restyling other rows.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GMultiChoice1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit GSignature;
        /// <summary>
        /// Gets one image item per preloaded bitmap in the constructor, so it can only draw values
        /// whose JPEG was found at load time.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox GSig;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit GTimeEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit SOPLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GPDIMultiChoice;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage16;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage17;
        private DevExpress.XtraRichEdit.RichEditControl SOP_Text;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage18;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private DevExpress.XtraEditors.PanelControl panelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl Lab_Category;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl lab_Published;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl lab_Subject;
        private DevExpress.XtraEditors.LabelControl lab_Ref;
        private DevExpress.XtraEditors.LabelControl lab_Type;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage19;
        private DevExpress.XtraPdfViewer.PdfViewer pdfViewer1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage20;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl spreadsheetControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage21;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage22;
        private System.Windows.Forms.WebBrowser webBrowser1;
        /// <summary>
        /// Dataset all three constructor adapters fill. gridView3_CustomRowCellEdit filters its
        /// SYSTEM_LookupSet table, and DA_Document_Attributes.Update saves from it.
        /// </summary>
        private DS_Event DS_Event;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        /// <summary>
        /// Made visible just before a web download in DownloadFile.
        /// </summary>
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
        private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes_Images;
        private System.Data.OleDb.OleDbCommand oleDbCommand10;
        private System.Data.OleDb.OleDbCommand oleDbCommand11;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Data.OleDb.OleDbCommand oleDbCommand2;

        /// <summary>
        /// Doc goes into both select parameters before any Fill, so the document and its attributes
        /// load for that id only. Lookups are filled last, and the image walk runs after the grid
        /// has rows.
        /// </summary>
        public FRM_DocView(string Doc)
        {
            InitializeComponent();
            DA_Document.SelectCommand.Parameters["ID"].Value = Doc;
            DA_Document_Attributes.SelectCommand.Parameters["Document_ID"].Value = Doc;

            DA_Document.Fill(DS_Event);
            DA_Document_Attributes.Fill(DS_Event);
            DA_Lookup.Fill(DS_Event);

            // Expanding first lets the walk reach every data row, because collapsed groups hide
            // their children from RowCount and GetVisibleRowHandle.
            gridView3.ExpandAllGroups();
            // Paired with EndDataUpdate after the loop, so the grid refreshes once rather than per
            // row.
            gridView3.BeginDataUpdate();

            // Clearing keeps imageList1 indices starting at 0, which the ImageIndex below relies
            // on.
            imageList1.Images.Clear();

            for (int i = 1; i <= gridView3.RowCount; i++)
            {
                // i runs from 1, so i - 1 is the zero-based visible index; a group row here gives
                // a null DataRow and is skipped.
                DataRow R = gridView3.GetDataRow(gridView3.GetVisibleRowHandle(i - 1));

                // Each distinct Value is loaded once: ContainsKey skips repeats, so two rows with
                // the same Value share one image and only the first adds a GSig item. The file
                // must exist at AppPath\Images\<Value>.jpg, and a missing file just skips the row.
                if (R != null && R["DataType"].ToString() == "999" && R["Value"].ToString() != string.Empty &&
                    !imageList1.Images.ContainsKey(R["Value"].ToString()) && File.Exists(
                           string.Format("{0}\\Images\\{1}.jpg",
                           AppDomain.CurrentDomain.GetData("AppPath"), R["Value"])))
                {
                    // Keyed by the Value text so later ContainsKey checks find it; the bitmap path
                    // matches the existence check, joined with Path.Combine.
                    imageList1.Images.Add(R["Value"].ToString(), new Bitmap(
                          Path.Combine((string)AppDomain.CurrentDomain.GetData("AppPath"), "Images", R["Value"] + ".jpg")));

                    // ImageIndex is Count - 1 because the image was just appended; for example,
                    // the third image added gets index 2. The item's Value is the raw cell value,
                    // so the combo shows this image for cells holding that value.
                    var ICBI = new ImageComboBoxItem
                    {
                        Value = R["Value"],
                        ImageIndex = imageList1.Images.Count - 1
                    };

                    GSig.Items.Add(ICBI);
                }
            }

            gridView3.EndDataUpdate();
        }

        /// <summary>
        /// Extensions are compared after ToUpper, so matching ignores case; only these extensions
        /// are fetched from web sources.
        /// </summary>
        string[] Excel = new string[] { ".XLS", ".XLSX", ".XLSB" };
        string[] Pdf = new string[] { ".PDF" };
        string[] Word = new string[] { ".RTF", ".DOCX", ".DOC", ".ODT", ".TXT", ".EPUB" };
        /// <summary>
        /// Returns true only when Dest names a file that exists once the attempt ends. Exceptions
        /// are swallowed, so a failed copy or download still returns true if an earlier copy sits
        /// at Dest. A web source whose extension is in none of the three lists leaves Dest empty
        /// and returns false.
        /// </summary>
        bool DownloadFile(string Source, out string Dest)
        {
            bool R = false;
            Dest = string.Empty;

            try
            {
                // The temp folder comes from the AppDomain data slot TempDirectory; creating it
                // first lets both branches write into it.
                if (!Directory.Exists(AppDomain.CurrentDomain.GetData("TempDirectory").ToString()))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.GetData("TempDirectory").ToString());

                // Any source whose uppercased text contains HTTP takes the web branch, so https
                // addresses and any local path containing those letters both land here.
                if (Source.ToUpper().Contains("HTTP"))
                {
                    // The file name is the text after the last slash; for example, a URL ending
                    // /docs/a.pdf gives a.pdf, with extension .PDF.
                    string[] URL = Source.Split(new char[] { '/' });

                    if (Pdf.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()) ||
                        Word.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()) ||
                        Excel.Contains(Path.GetExtension(URL[URL.Length - 1]).ToUpper()))
                    {
                        Dest = string.Format("{0}\\{1}",
                                  AppDomain.CurrentDomain.GetData("TempDirectory"),
                                  Path.GetFileName(URL[URL.Length - 1]));

                        // An existing temp file of the same name is reused without downloading, so
                        // a changed remote file is not fetched again while the temp copy remains.
                        if (!File.Exists(Dest))
                        {
                            using (WebClient WC = new WebClient())
                            {
                                // Shown just before the blocking WebClient download.
                                progressPanel2.Visible = true;
                                WC.DownloadFile(Source, Dest);
                            }
                        }
                    }
                }
                else
                {
                    // Local or network paths keep only their file name; for example,
                    // C:\files\x.docx becomes TempDirectory\x.docx.
                    Dest = string.Format("{0}\\{1}",
                          AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(Source));

                    // As with web files, an existing temp copy wins; the overwrite flag only
                    // matters if the file appears between the check and the copy.
                    if (!File.Exists(Dest))
                        File.Copy(Source, Dest, true);
                }
            }
            catch { }
            finally
            {
                // Runs even after a swallowed exception, so the result reflects what is on disk,
                // not whether this call wrote it.
                if (Dest != string.Empty)
                    R = File.Exists(Dest);
            }

            return R;
        }
        /// <summary>
        /// The grid calls this for each cell it shows or edits, so it runs often, and writes back
        /// into the row happen only when the text differs. Value cells get an editor chosen by the
        /// integer in DataType, and CAMCOL and SOPCOL get per-row button clones. Any exception,
        /// such as a non-numeric DataType, is swallowed and leaves e.RepositoryItem as it stood.
        /// </summary>
        private void gridView3_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            try
            {
                // Currentrow is null for group rows; the dereferences below then throw, and the
                // catch leaves those cells alone.
                DataRow Currentrow = gridView3.GetDataRow(e.RowHandle);

                if (e.Column.FieldName.ToUpper() == "VALUE")
                {
                    switch (int.Parse(Currentrow["DataType"].ToString()))
                    {
                        case (int)DataType.Text:
                            e.RepositoryItem = GTextEdit;
                            if ((Currentrow["LookUpSet"] != DBNull.Value) ||
                                (Currentrow["LookUpSet"].ToString() != string.Empty))
                            {
                                // Quotes are doubled so a set name containing an apostrophe stays
                                // a valid RowFilter literal. The filter is set on the table's
                                // shared DefaultView and stays there after this call.
                                DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.RowFilter =
                                       string.Format("LookupSet ='{0}'",
                                       Currentrow["LookUpSet"].ToString().Replace("'", "''"));
                                // ToTable copies the filtered rows, and only the first matching
                                // set row is used.
                                DataTable LookupSet = DS_Event.Tables["SYSTEM_LookupSet"].DefaultView.ToTable();

                                if (LookupSet != null && LookupSet.Rows.Count > 0)
                                {
                                    DataRow LS = LookupSet.Rows[0];

                                    if (LS != null)
                                    {
                                        // Cloning keeps the mask on this row's editor instead of
                                        // on every Text cell. The set row's Value serves as both
                                        // mask and format string, and its Description must parse
                                        // as a boolean for SaveLiteral, or the catch leaves
                                        // GTextEdit in place.
                                        RepositoryItemTextEdit Edit = (RepositoryItemTextEdit)GTextEdit.Clone();
                                        Edit.Mask.EditMask = LS["Value"].ToString();
                                        Edit.Mask.SaveLiteral = bool.Parse(LS["Description"].ToString());
                                        Edit.EditFormat.FormatString = LS["Value"].ToString();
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
                            #region case DateEdit
                            e.RepositoryItem = GDateEdit;

                            // Date text that parses is written back into the row as a DateTime so
                            // the date editor gets a typed value. This runs on every editor
                            // request for the cell, so the row is written only when its text
                            // changes.
                            DateTime ParsedDate;
                            if (e.CellValue.ToString() != string.Empty &&
                                DateTime.TryParse(e.CellValue.ToString(), out ParsedDate) && ParsedDate.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = ParsedDate;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        #endregion
                        case (int)DataType.Time:
                            #region case TimeEdit
                            e.RepositoryItem = GTimeEdit;
                            break;
                        #endregion
                        case (int)DataType.Formula:
                            #region case CalcEdit
                            e.RepositoryItem = GCalcEdit;
                            break;
                        #endregion
                        case (int)DataType.Number:
                            #region case SpinEdit
                            e.RepositoryItem = GSpinEdit;
                            break;
                        #endregion
                        case (int)DataType.Track:
                            #region case TrackBar
                            e.RepositoryItem = GTrackBar;
                            break;
                        #endregion
                        case (int)DataType.Select:
                            #region case CheckEdit
                            e.RepositoryItem = GCheckEdit;
                            // Types 40 to 42 normalise Value to a boolean and treat empty as
                            // false; a non-boolean string makes bool.Parse throw before the data
                            // update begins, and the catch below leaves the default editor. The
                            // row is written only when its text changes.
                            bool Checked = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Checked.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Checked;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        #endregion
                        case (int)DataType.Slide:
                            #region case Toggle Switch
                            e.RepositoryItem = GToggleSwitch;
                            // Same boolean normalisation as the Select case, shown with the toggle
                            // switch.
                            bool Switched = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Switched.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Switched;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        #endregion
                        case (int)DataType.Switch:
                            #region case NUMBER Toggle Switch
                            e.RepositoryItem = GToggleSwitch;
                            // Shares GToggleSwitch and the same true/false normalisation as the
                            // Slide case.
                            bool Numbered = e.CellValue.ToString() != string.Empty && bool.Parse(e.CellValue.ToString());
                            if (Numbered.ToString() != e.CellValue.ToString())
                            {
                                gridView3.BeginDataUpdate();
                                gridView3.GetDataRow(e.RowHandle)["Value"] = Numbered;
                                gridView3.EndDataUpdate();
                            }
                            break;
                        #endregion
                        case (int)DataType.Link:
                            #region case LookUp
                            e.RepositoryItem = GLookUpEdit;
                            break;
                        #endregion
                        case (int)DataType.Radio:
                            #region case Multi Choice
                            // A fresh clone per cell lets each row mark its own answer. Matching
                            // ignores case, so a Value of yes bolds a button captioned Yes in blue
                            // and resets every other button to black regular.
                            RepositoryItemButtonEdit MC = (RepositoryItemButtonEdit)GMultiChoice1.Clone();

                            foreach (EditorButton EB in MC.Buttons)
                            {
                                if (Currentrow["Value"].ToString().ToUpper() == EB.Caption.ToUpper())
                                {
                                    EB.Appearance.ForeColor = Color.Blue;
                                    EB.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
                                }
                                else
                                {
                                    EB.Appearance.ForeColor = Color.Black;
                                    EB.Appearance.FontStyleDelta = System.Drawing.FontStyle.Regular;
                                }
                            }

                            e.RepositoryItem = MC;
                            break;
                        #endregion
                        case (int)DataType.PDIRadio:
                            #region PDI Multi Choice
                            // Same caption highlighting as the Radio case, applied to a clone of
                            // the GPDIMultiChoice template.
                            RepositoryItemButtonEdit pMC = (RepositoryItemButtonEdit)GPDIMultiChoice.Clone();

                            foreach (EditorButton EB in pMC.Buttons)
                            {
                                if (Currentrow["Value"].ToString().ToUpper() == EB.Caption.ToUpper())
                                {
                                    EB.Appearance.ForeColor = Color.Blue;
                                    EB.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
                                }
                                else
                                {
                                    EB.Appearance.ForeColor = Color.Black;
                                    EB.Appearance.FontStyleDelta = System.Drawing.FontStyle.Regular;
                                }
                            }

                            e.RepositoryItem = pMC;
                            break;
                        #endregion
                        case (int)DataType.Signature:
                            #region case Signature
                            // GSig draws the images loaded in the constructor; a value with no
                            // preloaded JPEG has no item to show.
                            e.RepositoryItem = GSig;
                            break;
                            #endregion
                    }

                    // Sizes best-fit for whichever editor the switch chose to the column's current
                    // visible width.
                    e.RepositoryItem.BestFitWidth = e.Column.VisibleWidth;
                }
                else if (e.Column.Name.ToUpper() == "CAMCOL")
                {
                    // Both buttons start hidden and disabled on the clone, so a row shows at most
                    // the one button turned on below.
                    var CamBtn = (RepositoryItemButtonEdit)CamBTN.Clone();
                    CamBtn.Buttons[0].Visible = false;
                    CamBtn.Buttons[0].Enabled = false;
                    CamBtn.Buttons[1].Visible = false;
                    CamBtn.Buttons[1].Enabled = false;

                    // Signature rows get button 1 whatever their ImageEnabled says. Other rows get
                    // button 0 only when ImageEnabled parses true, and a non-boolean value throws
                    // into the catch.
                    if (int.Parse(Currentrow["DataType"].ToString()) == (int)DataType.Signature)
                    {
                        CamBtn.Buttons[1].Visible = true;
                        CamBtn.Buttons[1].Enabled = true;
                    }
                    else
                    {
                        if (bool.Parse(gridView3.GetRowCellValue(e.RowHandle, "ImageEnabled").ToString()))
                        {
                            CamBtn.Buttons[0].Visible = true;
                            CamBtn.Buttons[0].Enabled = true;
                        }
                    }

                    e.RepositoryItem = CamBtn;
                }
                else if (e.Column.Name.ToUpper() == "SOPCOL")
                {
                    // Button 0 is shown when the row has a KB_LINK or SOP_Text value; it is
                    // enabled in both cases.
                    var SOPBtn = (RepositoryItemButtonEdit)SOPLink.Clone();

                    if (Currentrow["KB_LINK"] != DBNull.Value || Currentrow["SOP_Text"] != DBNull.Value)
                        SOPBtn.Buttons[0].Visible = true;
                    else
                        SOPBtn.Buttons[0].Visible = false;

                    SOPBtn.Buttons[0].Enabled = true;
                    e.RepositoryItem = SOPBtn;
                }
            }
            catch { }
        }

        /// <summary>
        /// Cancels the editor for a focused row whose ReadOnly parses true. An empty or non-boolean
        /// ReadOnly makes bool.Parse throw into the catch, which leaves editing allowed.
        /// </summary>
        private void gridView3_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                DataRow DR = gridView3.GetFocusedDataRow();

                if (DR != null)
                    e.Cancel = bool.Parse(DR["ReadOnly"].ToString());
            }
            catch { }
        }

        /// <summary>
        /// Copies text back only on OK, but the posting and DA_Document_Attributes.Update run on
        /// Cancel too, so any other pending edits in DS_Event are saved as well.
        /// </summary>
        private void GMemoEdit_DoubleClick(object sender, EventArgs e)
        {
            FRM_TextEdit T = null;
            try
            {
                T = new FRM_TextEdit();
                // Plain Text moves in both directions, so formatting applied in the dialog is not
                // kept. A null EditValue throws here and shows as the save error.
                T.richEditControl1.Text = (sender as BaseEdit).EditValue.ToString();
                if (T.ShowDialog() == DialogResult.OK)
                    (sender as BaseEdit).EditValue = T.richEditControl1.Text;

                // PostEditor commits the cell value into its data row first; without it, Update
                // would not see the new text.
                gridView3.PostEditor();
                DA_Document_Attributes.Update(DS_Event);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred saving text\r\nError: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Disposed in finally because a form shown with ShowDialog is not disposed when it
                // closes.
                if (T != null)
                    T.Dispose();
            }
        }
    }
}
