/*
 * Drives a step-by-step machine receipt on hidden-header tab pages. The user picks a receipt type,
 * searches equipment by serial on a remote data service, then generates a receipt. The server
 * returns event, task, document and attribute rows, which are copied into the shared DS_Receipt
 * dataset and saved through the OleDb adapters. Photo buttons then capture the required machine
 * pictures, and their Tag and colour record which pictures are done. ShowModule resets the state
 * only while NewReceipt is true, and the image and document steps expect the generate step to have
 * filled DS_Receipt first.
 */
#region Using directives

using System;
using System.Data;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Visuals;
using DevExpress.XtraScheduler.UI;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;

using System.Collections.Generic;
using System.Drawing.Drawing2D;
using AxWMPLib;
using DevExpress.Data;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using WMPLib;
using System.ServiceModel;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.XtraSpreadsheet;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraEditors.DXErrorProvider;

using RalvaLio.PCImage;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;

#endregion

namespace RalvaLio
{
	////////////////////////////////////////////////////////////////////////
	
	public partial class MachineReceipt : BaseModule
	{

		/// <summary>
		/// m_Step and m_DocStep are counters that start at 1 and 0; the code here does not read or
		/// change them.
		/// </summary>
		private int m_Step = 1;
		/// <summary>
		/// While true, the next ShowModule call clears the dataset and controls; ShowModule sets it
		/// to false, so later calls keep the receipt in progress.
		/// </summary>
		private bool NewReceipt = true;
		/// <summary>
		/// The photo buttons that must all turn Lime before the Next button replaces Skip.
		/// </summary>
		private SimpleButton[] MachineImages;
		private int m_DocStep;

		/// <summary>
		/// Upper-case extensions with the leading dot, matched against
		/// Path.GetExtension(...).ToUpper() in DownloadFile to decide which web files are
		/// downloaded.
		/// </summary>
		string[] Excel = new string[] { ".XLS", ".XLSX", ".XLSB" };
		string[] Pdf = new string[] { ".PDF" };
		string[] Word = new string[] { ".RTF", ".DOCX", ".DOC", ".ODT", ".TXT", ".EPUB" };

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		private System.Data.OleDb.OleDbDataAdapter DA_ReceiptType;
		private System.Data.OleDb.OleDbConnection DBConnection;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraTab.XtraTabPage IMAGES;
		private DevExpress.XtraTab.XtraTabPage DOCUMENT;
		private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel1;
		private DevExpress.XtraEditors.SimpleButton simpleButton4;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel5;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes;
		private DevExpress.XtraGrid.GridControl gridControl2;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand3;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand3;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand3;
		private System.Data.OleDb.OleDbDataAdapter DA_Event;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand4;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand3;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand4;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand4;
		private System.Data.OleDb.OleDbDataAdapter DA_Equipment;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand5;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand4;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand5;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand5;
		private System.Data.OleDb.OleDbDataAdapter DA_Document;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand6;
		private System.Data.OleDb.OleDbDataAdapter DA_Sections;
		private DevExpress.XtraEditors.SimpleButton Left;
		private DevExpress.XtraEditors.SimpleButton Right;
		private DevExpress.XtraEditors.SimpleButton Rear;
		private DevExpress.XtraEditors.PictureEdit pictureEdit1;
		private DevExpress.XtraEditors.SimpleButton OtherImages;
		private DevExpress.XtraEditors.SimpleButton Skip;
		private DevExpress.XtraEditors.SimpleButton Overview;
		private DevExpress.XtraEditors.SimpleButton SerialPlate;
		private DevExpress.XtraEditors.ImageListBoxControl ReceiptType;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand7;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
		private System.Data.OleDb.OleDbDataAdapter DA_Image;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand8;
		private System.Data.OleDb.OleDbDataAdapter DA_Model;
		private DevExpress.XtraEditors.SimpleButton Front;
		private DevExpress.XtraEditors.SimpleButton Btn_Next3;
		private DevExpress.XtraEditors.SimpleButton simpleButton5;
		private DevExpress.XtraTab.XtraTabPage Submit;
		private DevExpress.XtraEditors.SimpleButton simpleButton6;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
		private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SimpleButton simpleButton7;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand;
		private System.Data.OleDb.OleDbDataAdapter DA_Event_Task;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Data.OleDb.OleDbCommand oleDbCommand3;
		private System.Data.OleDb.OleDbCommand oleDbCommand4;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.TextEdit SerialSearch;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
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
		private DevExpress.XtraGrid.Columns.GridColumn CAMCOL;
		private DevExpress.XtraGrid.Columns.GridColumn SOPCOL;
		private DevExpress.XtraGrid.Columns.GridColumn colLookUpSet;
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
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit CamBTN;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GMultiChoice1;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit GSignature;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox GSig;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit GTimeEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit SOPLink;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit GPDIMultiChoice;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl3;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage17;
		private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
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
		private DevExpress.XtraTab.XtraTabPage xtraTabPage16;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel3;
		/// <summary>
		/// Shared dataset that every step fills and that all the OleDb adapters save from.
		/// </summary>
		private DS_Receipt DS_Receipt;
		private System.Windows.Forms.ImageList imageList1;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
		private System.Data.OleDb.OleDbDataAdapter DA_Document_Attributes_Images;
		private System.Data.OleDb.OleDbCommand oleDbCommand10;
		private System.Data.OleDb.OleDbCommand oleDbCommand11;
		private System.Data.OleDb.OleDbCommand oleDbCommand5;
		private System.Data.OleDb.OleDbCommand oleDbCommand6;


		public MachineReceipt()
		{
			InitializeComponent();
			// Built after InitializeComponent, because the button fields are still null before it
			// runs.
			MachineImages = new SimpleButton[] { Left, Right, Front, Rear, SerialPlate, Overview };
		}


		public override void ShowModule(object item)
		{
			// Reset runs only for a new receipt, so switching modules away and back keeps the
			// current work.
			if (NewReceipt)
			{
				DS_Receipt.Clear();
				xtraTabControl1.SelectedTabPageIndex = 0;
				// Fills the receipt type list that ReceiptType offers on the first page.
				DA_ReceiptType.Fill(DS_Receipt);
				NewReceipt = false;

				// An empty-string Tag marks a photo button with no picture yet, and
				// MachineImage_Click relies on it to take a new picture instead of retagging one;
				// new Color() is Color.Empty, so the button drops back to its default colour and
				// no longer counts as Lime.
				Left.Tag = string.Empty;
				Left.Appearance.BackColor = new System.Drawing.Color();
				Right.Tag = string.Empty;
				Right.Appearance.BackColor = new System.Drawing.Color();
				Front.Tag = string.Empty;
				Front.Appearance.BackColor = new System.Drawing.Color();
				Rear.Tag = string.Empty;
				Rear.Appearance.BackColor = new System.Drawing.Color();
				SerialPlate.Tag = string.Empty;
				SerialPlate.Appearance.BackColor = new System.Drawing.Color();

				// Clears the previous serial search and its result grid so no stale equipment row
				// can be chosen.
				SerialSearch.EditValue = null;
				gridControl2.DataSource = null;

				memoEdit1.Visible = true;
				progressPanel1.Visible = false;
				labelControl2.Visible = false;

				// With the headers hidden, pages change only through code that sets
				// SelectedTabPageIndex.
				xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
				xtraTabControl3.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;

			}
		}

		////////////////////////////////////////////////////////////////////////
		private bool Validate()
		{
			// A row fails when its Required cell parses as true and its Value cell is DBNull;
			// Boolean.Parse throws if Required holds text other than True or False.
			bool Result = true;

			// Every row under the current filter is checked, also one scrolled out of view, so
			// the section on screen is validated; the last failing row keeps the focus.
			for (int r = 0; r < gridView3.RowCount; r++)
			{
				if (gridView3.GetDataRow(r) != null && Boolean.Parse(gridView3.GetRowCellValue(r, "Required").ToString()) && gridView3.GetRowCellValue(r, "Value") == System.DBNull.Value)
				{
					Result = false;
					gridView3.FocusedRowHandle = r;
					// The error text is set on the Value column, so it shows on the focused row's
					// Value cell.
					gridView3.SetColumnError(gridView3.Columns["Value"], "A value is required in this field");
					gridView3.InvalidateRowCell(r, gridView3.Columns["Value"]);
				}
			}

			return Result;
		}


		////////////////////////////////////////////////////////////////////////
		private bool DownloadFile(string Source, out string Dest)
		{
			// Result is set only in finally, so a failed copy or download still returns whether a
			// usable file ended up at Dest.
			bool Result = false;
			Dest = string.Empty;
			try
			{
				// TempDirectory is read from the application domain data each time; the folder is
				// created on first use.
				if (!Directory.Exists(AppDomain.CurrentDomain.GetData("TempDirectory").ToString()))
				{
					Directory.CreateDirectory(AppDomain.CurrentDomain.GetData("TempDirectory").ToString());
				}

				// Any source whose text contains "http" in any case is treated as a web address;
				// everything else is copied as a file path.
				if (Source.ToUpper().Contains("HTTP"))
				{
					// The last segment after the final slash is the file name, e.g. a source
					// ending in /manual.docx gives manual.docx.
					string[] URI = Source.Split('/');

					// Only PDF, Word-type and Excel files are fetched; for another extension Dest
					// stays empty and the method returns false. Example: manual.docx gives
					// ".DOCX", which is in Word, so Dest becomes TempDirectory\manual.docx.
					if (Pdf.Contains(Path.GetExtension(URI[URI.Length - 1]).ToUpper()) ||
								 Word.Contains(Path.GetExtension(URI[URI.Length - 1]).ToUpper()) || Excel.Contains(Path.GetExtension(URI[URI.Length - 1]).ToUpper()))
					{
						Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(URI[URI.Length - 1]));
						// A file already in the temp folder with the same name is reused and not
						// downloaded again.
						if (!File.Exists(Dest))
						{
							using (WebClient Client = new WebClient())
							{
								// The progress panel is shown before the download and is not
								// hidden by this method.
								progressPanel2.Visible = true;
								Client.DownloadFile(Source, Dest);
							}
						}
					}
				}
				else
				{
					// Local sources are copied under their own file name; an existing copy with
					// that name is kept as it is.
					Dest = string.Format("{0}\\{1}", AppDomain.CurrentDomain.GetData("TempDirectory"), Path.GetFileName(Source));
					if (!File.Exists(Dest))
					{
						File.Copy(Source, Dest, true);
					}

				}

			}
			catch
			{

			}
			finally
			{
				if (Dest != string.Empty) { Result = File.Exists(Dest); }
			}
			return Result;
		}

		private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
		{
			// BeginUpdate and EndUpdate batch the redraw while the page is prepared.
			xtraTabControl1.BeginUpdate();
			if (e.Page != null)
			{
				switch (e.Page.Name.ToUpper())
				{
					case "DOCUMENT":
						// Builds the document menu and then starts at the first row and first
						// document step each time the page is entered.
						BuildDocumentMenu();

						gridView3.Focus();
						gridView3.FocusedRowHandle = gridView3.GetRowHandle(0);
						StepDoc(0);
						break;
					case "IMAGES":

						// Needs at least one Equipment row (added when the receipt is generated);
						// the model key comes from that first row's Model value.
						DataRow ModelRow = DS_Receipt.System_Model.Rows.Find(DS_Receipt.Equipment.Rows[0]["Model"].ToString());
						if (ModelRow != null)
						{
							string FilePath = AppDomain.CurrentDomain.BaseDirectory;
							FilePath += "\\schematic\\";
							FilePath += ModelRow["Schematic"].ToString();


							// The schematic picture loads only if the file named in the model row
							// exists under the application's schematic folder; otherwise the
							// picture box keeps its previous image.
							if (File.Exists(FilePath))
							{
								pictureEdit1.Image = PCImage.Camera.LoadPicture(FilePath);
							}
						}

						break;
				}
				e.Page.PageVisible = true;
				e.Page.BringToFront();
			}
			xtraTabControl1.EndUpdate();
			this.Refresh();
			xtraTabControl1.Refresh();
		}

		private void simpleButton2_Click(object sender, EventArgs e)
		{
			DataServices.DataServicesClient Client = null;
			Settings Config = new Settings(string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

			// The server is checked first, with the 1000 argument passed through to CheckServer,
			// so no service call is tried when it is unreachable.
			if (Utils.CheckServer(Config.GetString("Report Server"), 1000))
			{
				try
				{
					// These ServicePointManager settings are process-wide: TLS 1.2 is used, and a
					// certificate passes only when the SSL policy reports no errors.
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = (se, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
					Client = new DataServices.DataServicesClient();
					// The endpoint address comes from the SyncWith setting of service.config, not
					// from the client's own configuration.
					Client.Endpoint.Address = new EndpointAddress(Config.GetString("SyncWith"));
					Client.Open();

					// After a passing connection test, the filter matches IDs that start with the
					// typed serial, with single quotes doubled: typing O'B gives ID Like'O''B%'.
					if (Client.TestConnection())
					{
						// GetData
						DataSet Result = Client.RequestData(new Guid(AppDomain.CurrentDomain.GetData("AppID").ToString()), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EPDI-EquipmentSearch", string.Format("ID Like'{0}%'", SerialSearch.Text.Replace("'", "''")));
						// The grid shows the returned Equipment table directly; these rows are not
						// added to DS_Receipt.
						gridControl2.DataSource = Result.Tables["Equipment"];

					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occurred during equipment search\r\nError:" + ex.Message, "Equipment", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					if (Client != null && Client.State == CommunicationState.Opened)
					{
						// The client is closed only when it reached the Opened state.
						Client.Close();
					}
				}
			}
			else
			{
				MessageBox.Show("Unable to connect to the server, please check your internet connection", "Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void simpleButton3_Click(object sender, EventArgs e)
		{
			DataServices.DataServicesClient Client = null;
			Settings Config = new Settings(string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));

			if (Utils.CheckServer(Config.GetString("Report Server"), 1000))
			{
				try
				{
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
					ServicePointManager.ServerCertificateValidationCallback = (se, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
					Client = new DataServices.DataServicesClient();
					Client.Endpoint.Address = new EndpointAddress(Config.GetString("SyncWith"));
					Client.Open();

					if (Client.TestConnection())
					{
						List<string> Parameters = new List<string>();
						int[] SelectedRows = gridView2.GetSelectedRows();
						// Uses the first selected row of the search grid; with none selected, the
						// index access throws and the error message below is shown.
						DataRow r = gridView2.GetDataRow(SelectedRows[0]);

						// The operation takes name=value strings, e.g. @TYPE=<selected receipt
						// type> and @EQUIPMENT_ID=<equipment ID>.
						Parameters.Add("@TYPE=" + ReceiptType.SelectedValue.ToString());
						Parameters.Add("@EQUIPMENT_ID=" + r["ID"].ToString());


						string[] Response = Client.RequestOperation(new Guid(AppDomain.CurrentDomain.GetData("AppID").ToString()), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EPDI-GenerateReceipt", Parameters.ToArray());

						// GetData						
						DataSet Result = Client.RequestData(new Guid(AppDomain.CurrentDomain.GetData("AppID").ToString()), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EPDI-MachineReceipt", "EVENT.ID =" + Response[0]);

						// Response[0] from the operation is used as the event ID in the EVENT.ID
						// filter of the data request above. Clear then empties every table of
						// DS_Receipt, including the receipt types filled in ShowModule, before the
						// new receipt is loaded.
						DS_Receipt.Clear();

						// The equipment and image queries are keyed on the chosen equipment ID;
						// the model query takes no parameter here.
						DA_Equipment.SelectCommand.Parameters["ID"].Value = r["ID"];
						DA_Image.SelectCommand.Parameters["Equipment_ID"].Value = r["ID"];

						DA_Equipment.Fill(DS_Receipt);
						DA_Image.Fill(DS_Receipt);
						DA_Model.Fill(DS_Receipt);

						// The equipment is saved locally only when the local database does not
						// already have it.
						if (DS_Receipt.Equipment.Rows.Count == 0)
						{
							// Rows are copied by ItemArray, so each local table's columns must be
							// in the same order and count as the matching server table.
							DS_Receipt.Equipment.Rows.Add(Result.Tables["Equipment"].Rows[0].ItemArray);
							DA_Equipment.Update(DS_Receipt);
						}

						// Only the first row of Event, Event_Task and Event_Task_Document gets
						// status 1000 before copying; other task and document rows keep the server
						// status.
						Result.Tables["Event"].Rows[0]["Status"] = 1000;
						Result.Tables["Event_Task"].Rows[0]["Status"] = 1000;
						Result.Tables["Event_Task_Document"].Rows[0]["Status"] = 1000;

						DS_Receipt.Event.Rows.Add(Result.Tables["Event"].Rows[0].ItemArray);

						foreach (DataRow rt in Result.Tables["Event_Task"].Rows)
						{
							DS_Receipt.Event_Task.Rows.Add(rt.ItemArray);
						}
						foreach (DataRow rt in Result.Tables["Event_Task_Document"].Rows)
						{
							DS_Receipt.Event_Task_Document.Rows.Add(rt.ItemArray);
						}
						foreach (DataRow rt in Result.Tables["Event_Task_Document_Attribute"].Rows)
						{
							DS_Receipt.Event_Task_Document_Attribute.Rows.Add(rt.ItemArray);
						}

						// The tables are saved in the same order in which they were copied.
						DA_Event.Update(DS_Receipt);
						DA_Event_Task.Update(DS_Receipt);
						DA_Document.Update(DS_Receipt);
						DA_Document_Attributes.Update(DS_Receipt);

						// BuildDocumentMenu must leave at least one Event_Task_Document_Section
						// row, since the filter and caption below read the first one.
						BuildDocumentMenu();
						// Filters the attribute grid to the first section, so Validate checks only
						// that section's rows.
						gridView3.ActiveFilterString = "Section_ID==" + DS_Receipt.Event_Task_Document_Section.Rows[0]["Section_ID"];
						gridView3.ActiveFilterEnabled = true;
						gridView3.ViewCaption = DS_Receipt.Event_Task_Document_Section.Rows[0]["Section_Name"].ToString();
						// Switches to the third tab page once the receipt is stored.
						xtraTabControl1.SelectedTabPageIndex = 2;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occurred generating equipment receipt\r\nError:" + ex.Message, "Equipment", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					if (Client != null && Client.State == CommunicationState.Opened)
					{
						Client.Close();
					}
				}
			}
			else
			{
				MessageBox.Show("Unable to connect to the server, please check your internet connection", "Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			// Moves to the second tab page.
			xtraTabControl1.SelectedTabPageIndex = 1;
		}

		private void SerialSearch_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Enter runs the search; passing null sender and args works because the search
				// handler does not use them.
				simpleButton2_Click(null, null);
			}
		}

		private void MachineImage_Click(object sender, EventArgs e)
		{
			try
			{
				string photoName = string.Empty;
				string Comments = string.Empty;
				Camera Cpic = new Camera();
				// Shared by the photo buttons: sender is cast to SimpleButton, and an empty Tag
				// means no picture has been taken for it yet.
				if (((SimpleButton)sender).Tag == string.Empty)
				{
					// The button's text is the picture label. On success a new image row is keyed
					// by the photo file name without extension, with the equipment ID from the
					// first Event row.
					if (Cpic.OneStepPicture(ref photoName, ((SimpleButton)sender).Text, ref Comments))
					{

						DS_Receipt.Equipment_Image.AddEquipment_ImageRow(Path.GetFileNameWithoutExtension(photoName), DS_Receipt.Event[0]["Equipment_ID"].ToString(),
							((SimpleButton)sender).Text, Comments, true, DateTime.Now);

						// Saved at once, and the row ID is stored in the Tag, so a second click
						// edits this picture instead of adding a row.
						DA_Image.Update(DS_Receipt);
						((SimpleButton)sender).Tag = Path.GetFileNameWithoutExtension(photoName);

						((SimpleButton)sender).Appearance.BackColor = System.Drawing.Color.Lime;
					}
				}
				else
				{
					// On a retake the row is found by the ID stored in the Tag. Its "Comments"
					// field holds the picture's comment.
					DataRow R = DS_Receipt.Equipment_Image.Rows.Find(((SimpleButton)sender).Tag);

					// Example: for ID X the file looked for is ImageDirectory + "\\X.jpg".
					photoName = AppDomain.CurrentDomain.GetData("ImageDirectory") + "\\";
					photoName += R["ID"].ToString();
					photoName += ".jpg";
					Comments = R["Comments"].ToString();


					// The comment is written back only when TagPicture returns true; the adapter
					// update then runs in either case.
					if (Cpic.TagPicture(ref photoName, ((SimpleButton)sender).Text, ref Comments))
					{
						R["Comments"] = Comments;
					}

					DA_Image.Update(DS_Receipt);
				}

				// Completion is recomputed after every click from the button colours. Example:
				// with five of the six buttons Lime, Completed stays false and Skip remains
				// visible.
				bool Completed = true;

				foreach (SimpleButton B in MachineImages)
				{
					if (B.Appearance.BackColor != System.Drawing.Color.Lime)
					{
						Completed = false;
					}
				}

				// Next takes Skip's position and replaces it once all pictures are done.
				Btn_Next3.Visible = Completed;
				Btn_Next3.Location = Skip.Location;
				Skip.Visible = !Btn_Next3.Visible;
			}
			catch (Exception)
			{
				MessageBox.Show("An error occurred saving image\r\nError: ", "Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
