using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.Controls;

namespace RalvaLio
{
    public partial class FRM_MachineCard : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the designer's components; Dispose below releases them only when this field is not
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.TextEdit SerialNumber;
        public DevExpress.XtraEditors.TextEdit Model;
        public DevExpress.XtraEditors.TextEdit BuildDate;
        public DevExpress.XtraGrid.GridControl gridControl2;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        /// <summary>
        /// The select command of this adapter takes an Equipment_ID parameter, which the
        /// constructor sets from ID before it calls Fill.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_History_Job;
        private System.Data.OleDb.OleDbCommand oleDbCommand24;
        private System.Data.OleDb.OleDbCommand oleDbDeleteCommand;
        private System.Data.OleDb.OleDbCommand oleDbInsertCommand;
        private System.Data.OleDb.OleDbCommand oleDbUpdateCommand;
        /// <summary>
        /// The constructor may rewrite this connection string before any Fill, and both link
        /// handlers pass the resulting string to the windows they open.
        /// </summary>
        private System.Data.OleDb.OleDbConnection DbConnection;
        /// <summary>
        /// Like the job adapter, its select command takes Equipment_ID, and the constructor sets
        /// that parameter before filling.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter DA_History_Event;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Data.OleDb.OleDbCommand oleDbCommand2;
        private System.Data.OleDb.OleDbCommand oleDbCommand3;
        private System.Data.OleDb.OleDbCommand oleDbCommand4;
        /// <summary>
        /// Every adapter fills into and updates from this one dataset, and ReadData merges remote
        /// tables into it by table name. A remote table is only taken in when a local table has the
        /// same name.
        /// </summary>
        private DS_History DS_History;
        public DevExpress.XtraGrid.GridControl gridControl5;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Columns.GridColumn colID4;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1SH;
        private DevExpress.XtraGrid.Columns.GridColumn colReference;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn colContact;
        private DevExpress.XtraGrid.Columns.GridColumn colLocation;
        private DevExpress.XtraGrid.Columns.GridColumn colStart1;
        private DevExpress.XtraGrid.Columns.GridColumn colEnd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit5;
        private DevExpress.XtraGrid.GridControl gridControl6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn colCompletion_Date;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit7;
        private System.Data.OleDb.OleDbDataAdapter DA_EventType;
        private System.Data.OleDb.OleDbCommand oleDbCommand27;
        private System.Data.OleDb.OleDbDataAdapter DA_Event_Status;
        private System.Data.OleDb.OleDbCommand oleDbCommand22;
        private System.Data.OleDb.OleDbDataAdapter DA_Job_Status;
        private System.Data.OleDb.OleDbCommand oleDbCommand21;
        private System.Data.OleDb.OleDbDataAdapter DA_KB;
        private System.Data.OleDb.OleDbCommand oleDbCommand25;
        private DevExpress.XtraGrid.GridControl gridControl7;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn ID;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn7;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Cat_Description;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn4;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Content_Description;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn5;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Type_Description;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn3;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Subject;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn Detail;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit4;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn2;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn6;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit8;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn6;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn colArea;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_colArea;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Document;
        private System.Data.OleDb.OleDbCommand oleDbCommand65;
        private System.Data.OleDb.OleDbCommand oleDbCommand66;
        private System.Data.OleDb.OleDbCommand oleDbCommand67;
        private System.Data.OleDb.OleDbCommand oleDbCommand68;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Document_Attribute;
        private System.Data.OleDb.OleDbCommand oleDbCommand69;
        private System.Data.OleDb.OleDbCommand oleDbCommand70;
        private System.Data.OleDb.OleDbCommand oleDbCommand71;
        private System.Data.OleDb.OleDbCommand oleDbCommand72;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Event_Task;
        private System.Data.OleDb.OleDbCommand oleDbCommand77;
        private System.Data.OleDb.OleDbCommand oleDbCommand78;
        private System.Data.OleDb.OleDbCommand oleDbCommand79;
        private System.Data.OleDb.OleDbCommand oleDbCommand80;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Event_Task_Stock;
        private System.Data.OleDb.OleDbCommand oleDbCommand81;
        private System.Data.OleDb.OleDbCommand oleDbCommand82;
        private System.Data.OleDb.OleDbCommand oleDbCommand83;
        private System.Data.OleDb.OleDbCommand oleDbCommand84;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Job_Event;
        private System.Data.OleDb.OleDbCommand oleDbCommand89;
        private System.Data.OleDb.OleDbCommand oleDbCommand90;
        private System.Data.OleDb.OleDbCommand oleDbCommand91;
        private System.Data.OleDb.OleDbCommand oleDbCommand92;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Job_Document;
        private System.Data.OleDb.OleDbCommand oleDbCommand93;
        private System.Data.OleDb.OleDbCommand oleDbCommand94;
        private System.Data.OleDb.OleDbCommand oleDbCommand95;
        private System.Data.OleDb.OleDbCommand oleDbCommand96;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Document_Attribute_Images;
        private System.Data.OleDb.OleDbCommand oleDbCommand138;
        private System.Data.OleDb.OleDbCommand oleDbCommand139;
        private System.Data.OleDb.OleDbCommand oleDbCommand140;
        private System.Data.OleDb.OleDbCommand oleDbCommand141;
        private System.Data.OleDb.OleDbDataAdapter DA_History_Event_Task_Document;
        private System.Data.OleDb.OleDbCommand oleDbCommand121;
        private System.Data.OleDb.OleDbCommand oleDbCommand122;
        private System.Data.OleDb.OleDbCommand oleDbCommand123;
        private System.Data.OleDb.OleDbCommand oleDbCommand124;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraEditors.Repository.RepositoryItemRichTextEdit repositoryItemRichTextEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit3;

        /// <summary>
        /// ID is the equipment key: it goes into the two parameterised selects and into the remote
        /// filter. Loading runs in a fixed order: the three lookup adapters, the local history, and
        /// then, if the report server answers, a remote fetch. That fetch is merged into DS_History
        /// and written back through the same adapters. Failures after InitializeComponent end in a
        /// message box rather than leaving the constructor as exceptions.
        /// </summary>
        public FRM_MachineCard(string ID)
        {
            InitializeComponent();
            try
            {
                // Runs before any Fill so that every adapter sharing DbConnection, and the detail
                // windows that receive its connection string, use the same database. When AppID
                // matches this value, "EJob" in the connection string becomes "EPDI". If the AppID
                // entry is missing, GetData returns null and ToString throws. The outer catch then
                // tells the user, and the card keeps only what InitializeComponent set up.
                if (AppDomain.CurrentDomain.GetData("AppID").ToString().ToUpper() == FRM_Main.EPDI_AppID) DbConnection.ConnectionString = DbConnection.ConnectionString.Replace("EJob", "EPDI");

                // These three adapters are filled without setting any parameter, so their rows do
                // not depend on ID.
                DA_EventType.Fill(DS_History);
                DA_Event_Status.Fill(DS_History);
                DA_Job_Status.Fill(DS_History);

                // Local rows are loaded before the server check, so the card shows them offline
                // too, and before the merge so that ReadData can tell existing rows from new ones.
                // Without this Fill, every remote row would be added as new, and Update would try
                // to insert duplicates.
                DA_History_Document.Fill(DS_History);
                DA_History_Document_Attribute.Fill(DS_History);
                DA_History_Document_Attribute_Images.Fill(DS_History);

                // The value must be set before Fill, because this parameter is what narrows the
                // events to this machine.
                DA_History_Event.SelectCommand.Parameters["Equipment_ID"].Value = ID;
                DA_History_Event.Fill(DS_History);
                // No parameter is set for the task and stock adapters here, so nothing in this
                // constructor narrows their rows by ID.
                DA_History_Event_Task.Fill(DS_History);
                DA_History_Event_Task_Stock.Fill(DS_History);

                DA_History_Job.SelectCommand.Parameters["Equipment_ID"].Value = ID;
                DA_History_Job.Fill(DS_History);
                // As with the task adapters, these fills run with no parameter set in this code.
                DA_History_Job_Event.Fill(DS_History);
                DA_History_Job_Document.Fill(DS_History);
                DA_History_Event_Task_Document.Fill(DS_History);

                // The issue grids split on Status. gridView3 shows Status 0 and
                // gridView8 shows any Status above 0.
                gridView3.ActiveFilterString = "Status = 0";
                gridView8.ActiveFilterString = "Status > 0";

                // Declared outside the try so the finally block can reach it. It stays null if
                // anything throws before the client is created.
                RalvaLio.DataServices.DataServicesClient DA = null;
                // The path is ApplicationBase with "service.config" appended and no separator
                // added. For example, a base of "\App\" gives "\App\service.config".
                Settings config = new Settings(string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));
                // The remote sync is tried only when CheckServer returns true for the "Report
                // Server" entry. When it returns false, the card keeps its local rows and shows no
                // message.
                if (Utils.CheckServer(config.GetString("Report Server"), 1000))
                {
                    try
                    {
                        // ServicePointManager is static, so this protocol setting applies to every
                        // later connection in the process, not just this client.
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        // The callback accepts a server certificate only when no SSL policy errors
                        // were reported. Like the protocol setting, it is process-wide.
                        System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
                        DA = new RalvaLio.DataServices.DataServicesClient();
                        // The address comes from the "SyncWith" entry, not the "Report Server"
                        // entry that was probed, so the probe and the service call can point at
                        // different hosts.
                        DA.Endpoint.Address = new System.ServiceModel.EndpointAddress(config.GetString("SyncWith"));
                        DA.Open();
                        // The fetch and the merge run only after TestConnection returns true.
                        // Otherwise the history grids show the local rows alone.
                        if (DA.TestConnection())
                        {
                            // Single quotes in ID are doubled so the filter stays one literal, and
                            // a null ID becomes an empty string. For example, ID "AB'1" gives
                            // Equipment_ID='AB''1'.
                            string Filter = "Equipment_ID='" + (ID ?? string.Empty).Replace("'", "''") + "'";
                            DataSet Updates;
                            if (AppDomain.CurrentDomain.GetData("AppID").ToString().ToUpper() == FRM_Main.EPDI_AppID)
                            {
                                Updates = DA.RequestData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EPDI-History-FREE", Filter);
                            }
                            else
                            {
                                Updates = DA.RequestData(Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")), string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), "EJob-History-FREE", Filter);
                            }

                            // ReadData adds or overwrites rows in DS_History. Those rows then
                            // carry the Added or Modified state that the Update calls below turn
                            // into inserts and updates.
                            ReadData(Updates, string.Empty, string.Empty);

                            // Changes are written with one adapter at a time, in the same grouping
                            // as the Fill calls. If one Update throws, the adapters after it are
                            // skipped, but tables already written keep their changes. The catch
                            // tells the user.
                            DA_History_Document.Update(DS_History);
                            DA_History_Document_Attribute.Update(DS_History);
                            DA_History_Document_Attribute_Images.Update(DS_History);

                            DA_History_Event.Update(DS_History);
                            DA_History_Event_Task.Update(DS_History);
                            DA_History_Event_Task_Stock.Update(DS_History);

                            DA_History_Job.Update(DS_History);
                            DA_History_Job_Event.Update(DS_History);
                            DA_History_Job_Document.Update(DS_History);
                            DA_History_Event_Task_Document.Update(DS_History);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Sync errors are reported apart from load errors. The card stays open
                        // with whatever rows were loaded or merged before the failure.
                        MessageBox.Show("An error occurred updating the machine's history\r\nError: " + ex.Message, "Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Close is called only on a client in the Opened state. A client that
                        // faulted or never opened is left as it is.
                        if (DA != null && DA.State == System.ServiceModel.CommunicationState.Opened) DA.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches failures in the AppID check, the Fill calls, the settings read and
                // the server probe, each of which would otherwise escape the constructor.
                MessageBox.Show("An error occurred loading the machine card\r\nError: " + ex.Message, "Machine Card", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Every button in the panel closes the form, because the handler never checks which button
        /// was pressed.
        /// </summary>
        private void windowsUIButtonPanel1_ButtonClick(object sender, ButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Merges each remote table into the local table of the same name, row by row. A row whose
        /// key is not found is appended. A matched row is compared field by field and overwritten
        /// when any field's text differs. Errors are caught per table, so a failure in one table
        /// does not stop the tables after it.
        /// </summary>
        private void ReadData(System.Data.DataSet Updates, string Sync, string AppID)
        {
            // A remote table whose name is not in DS_History is skipped with no message.
            foreach (System.Data.DataTable Table in Updates.Tables)
            {
                // Status records how far the merge got, so that the error message can name the
                // table and the key being read.
                string Status = string.Empty;
                if (DS_History.Tables.Contains(Table.TableName))
                {
                    Status = string.Format("{0} Update", Table.TableName);
                    // The key columns are taken from the local table. Their order fixes the order
                    // of the values passed to Find.
                    System.Data.DataColumn[] Keys = DS_History.Tables[Table.TableName].PrimaryKey;
                    try
                    {
                        Status = string.Format("{0} Update", Table.TableName);
                        foreach (DataRow Row in Table.Rows)
                        {
                            System.Collections.ArrayList KeyValues = new System.Collections.ArrayList();
                            Status = string.Format("{0} Update Key", Table.TableName);
                            foreach (DataColumn Key in Keys)
                            {
                                KeyValues.Add(Row[Key.ColumnName]);
                                // With a key column ID and a remote row whose ID is 42, Status
                                // becomes "History_Event Update Key,42" for a table named
                                // History_Event.
                                Status += string.Format(",{0}", Row[Key.ColumnName]);
                            }
                            // The match uses the local table's primary key, read from the remote
                            // row's columns of the same names. If the local table has no primary
                            // key, Find throws, and the catch below skips that whole table and
                            // says so.
                            DataRow subRow = DS_History.Tables[Table.TableName].Rows.Find(KeyValues.ToArray());
                            // No local row has this key, so the remote row is added as new.
                            if (subRow == null)
                            {
                                // Rows.Add copies values by position, so the remote columns must
                                // match the local ones in order and type. The new row is in the
                                // Added state, so the Update calls insert it.
                                DS_History.Tables[Table.TableName].Rows.Add(Row.ItemArray);
                            }
                            else
                            {
                                bool Update = false;
                                // Fields are compared by their ToString text at each position.
                                // DBNull and an empty string both give "", so a change between the
                                // two does not count as a difference. If the remote row has fewer
                                // columns, Row[fi] throws and the catch ends this table's merge.
                                for (int fi = 0; fi < subRow.ItemArray.Length; fi++)
                                {
                                    if (subRow[fi].ToString() != Row[fi].ToString())
                                    {
                                        // This only sets a flag: the loop keeps comparing, and any
                                        // overwrite happens once, after the loop.
                                        Update = true;
                                    }
                                }
                                if (Update)
                                {
                                    // The test looks for the column in the remote table, but the
                                    // value is read from the local row. A local row whose Dirty is
                                    // true keeps its values. If Dirty is DBNull or not
                                    // "True"/"False", bool.Parse throws, the remaining rows of
                                    // this table are not merged, and the catch names the row.
                                    if (Table.Columns.Contains("Dirty"))
                                    {
                                        // Assigning ItemArray replaces every field, the key and
                                        // Dirty included, and leaves the row Modified so the
                                        // Update calls write it back.
                                        if (!bool.Parse(subRow["Dirty"].ToString())) subRow.ItemArray = Row.ItemArray;
                                    }
                                    else
                                    {
                                        // The remote table has no Dirty column, so any difference
                                        // overwrites the local row.
                                        subRow.ItemArray = Row.ItemArray;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message shows Status. For example, it might read "(History_Job
                        // Update Key,42)" when the failure came while merging that row.
                        MessageBox.Show(string.Format("An error occurred merging the machine's history ({0})\r\nError: {1}", Status, ex.Message), "Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the job in the clicked row as a modal window, passing the text of EditValue as the
        /// job key.
        /// </summary>
        private void repositoryItemHyperLinkEdit5_OpenLink(object sender, OpenLinkEventArgs e)
        {
            FRM_HJob frm = null;

            try
            {
                // Handled is set before anything else, so the editor skips its own link action on
                // the value even if opening the window then fails.
                e.Handled = true;
                // Passing the card's connection string keeps the job window on the same database,
                // including after the EJob-to-EPDI switch.
                frm = new FRM_HJob(e.EditValue.ToString(),DbConnection.ConnectionString);
                frm.ShowDialog();
            }
            catch (Exception exx)
            {
                MessageBox.Show("An error occurred viewing the job\r\nError: " + exx.Message, "View Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close and Dispose run even when the constructor or ShowDialog throws. The null
                // checks cover a failed constructor, which leaves frm null.
                frm?.Close();
                frm?.Dispose();
            }
        }
        /// <summary>
        /// Follows the same pattern for issues. EditValue must parse as a long, and this handler
        /// has no catch of its own.
        /// </summary>
        private void repositoryItemHyperLinkEdit7_OpenLink(object sender, OpenLinkEventArgs e)
        {
            e.Handled = true;
            FRM_HViewIssue frm = new FRM_HViewIssue(long.Parse(e.EditValue.ToString()),DbConnection.ConnectionString);
            frm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so Dispose is called
            // here after the dialog returns.
            frm.Dispose();
        }

        /// <summary>
        /// components is released only when disposing is true. base.Dispose runs in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
