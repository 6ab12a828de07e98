/*
 * Runs a step-by-step self-service job wizard on a tab control with hidden headers, so buttons and
 * grid events move between pages by setting the page index. The constructor fills the typed DS_Job
 * dataset from several OleDb adapters and builds scheduler labels from the job status rows. The
 * first page searches equipment by serial prefix through the DataServices web client, and focusing
 * a result fills the registration name and address. Entering page 2 loads that owner's locations
 * through the same client, and entering page 3 loads open calls. Each web request replaces the
 * shared DS dataset, while follow-up, task and stock rows go through the OleDb adapters on DS_Job.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using RalvaLio.DataServices;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;

namespace RalvaLio
{
    public partial class FRM_SelfServiceJob : Form
    {
        /// <summary>
        /// Holds the most recent web-service result and is replaced on every equipment or location
        /// request. A grid bound to a table from an earlier result keeps that table, and its
        /// DataSet property still points at the old dataset.
        /// </summary>
        private DataSet DS;
        /// <summary>
        /// Must already hold an Event_Task table before an open-call link is clicked. It is
        /// filtered and shown in the detail dialog.
        /// </summary>
        private DataSet DSB;
        private System.ComponentModel.IContainer components;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private System.Windows.Forms.GroupBox groupBox1;
        private TextEdit SerialSearch;
        private LabelControl labelControl1;
        private SimpleButton simpleButton2;
        private GridControl gridControl1;
        private GridView gridView1;
        private GridColumn colEquipment_ID;
        private GridColumn colModel;
        private GridColumn colActive_Date;
        private GridColumn gridColumn1;
        private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private PanelControl panelControl2;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton3;
        private LabelControl labelControl2;
        private PanelControl panelControl1;
        private SimpleButton simpleButton6;
        private SimpleButton simpleButton4;
        private SimpleButton simpleButton5;
        private LabelControl labelControl3;
        private XtraTabPage xtraTabPage3;
        private LabelControl labelControl4;
        private XtraTabPage xtraTabPage6;
        private XtraTabPage xtraTabPage8;
        private XtraTabPage xtraTabPage9;
        private GridControl gridControl2;
        private GridView gridView2;
        private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit2;
        private PanelControl panelControl3;
        private SimpleButton simpleButton7;
        private SimpleButton simpleButton8;
        private SimpleButton simpleButton9;
        private PanelControl panelControl6;
        private SimpleButton simpleButton16;
        private SimpleButton simpleButton17;
        private SimpleButton simpleButton18;
        private PanelControl panelControl7;
        private SimpleButton simpleButton19;
        private SimpleButton simpleButton20;
        private SimpleButton simpleButton21;
        private PanelControl panelControl8;
        private SimpleButton simpleButton22;
        private SimpleButton simpleButton23;
        private SimpleButton simpleButton24;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private TextEdit RName;
        private MemoEdit RAddress;
        private LabelControl labelControl11;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private OleDbDataAdapter DA_TaskList;
        private OleDbCommand oleDbCommand10;
        private OleDbConnection DbConnection;
        private OleDbDataAdapter DA_StockList;
        private OleDbCommand oleDbCommand12;
        /// <summary>
        /// Typed dataset filled by the designer adapters. It holds lookups, job status rows and the
        /// follow-up, task and stock rows for the current request.
        /// </summary>
        private DS_Job DS_Job;
        private OleDbDataAdapter DA_FollowUp;
        private OleDbCommand oleDbDeleteCommand;
        private OleDbCommand oleDbInsertCommand;
        private OleDbCommand oleDbCommand1;
        private OleDbCommand oleDbUpdateCommand;
        private OleDbDataAdapter DA_Task;
        private OleDbCommand oleDbCommand2;
        private OleDbCommand oleDbCommand3;
        private OleDbCommand oleDbCommand4;
        private OleDbCommand oleDbCommand5;
        private OleDbDataAdapter DA_Stock;
        private OleDbCommand oleDbCommand6;
        private OleDbCommand oleDbCommand7;
        private OleDbCommand oleDbCommand8;
        private OleDbCommand oleDbCommand9;
        private OleDbDataAdapter DA_EventType;
        private OleDbCommand oleDbCommand27;
        private GridControl gridControl3;
        private GridView gridView3;
        private GridColumn gridColumn11;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private GridColumn gridColumn5;
        private GridColumn gridColumn4;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn10;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private GridColumn gridColumn9;
        private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit3;
        private OleDbDataAdapter DA_Jobs;
        private OleDbCommand oleDbDeleteCommand1;
        private OleDbCommand oleDbCommand11;
        private OleDbCommand oleDbSelectCommand1;
        private OleDbCommand oleDbCommand13;
        private OleDbDataAdapter DA_Status;
        private OleDbCommand oleDbCommand14;
        private SchedulerStorage schedulerStorage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel1;
        private SchedulerControl schedulerControl1;
        private LabelControl labelControl12;
        private MemoEdit memoEdit1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private SimpleButton simpleButton28;
        private LabelControl labelControl13;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label3;
        private TextEdit CEmail;
        private System.Windows.Forms.Label label4;
        private TextEdit CName;
        private OleDbCommand oleDbSelectCommand2;
        private OleDbCommand oleDbInsertCommand1;
        private OleDbCommand oleDbUpdateCommand1;
        private OleDbCommand oleDbDeleteCommand2;
        private OleDbDataAdapter SS_Job;
        private OleDbDataAdapter SS_Job_Event;
        private OleDbCommand oleDbCommand15;
        private OleDbCommand oleDbCommand16;
        private OleDbCommand oleDbCommand17;
        private OleDbCommand oleDbCommand18;
        private GridColumn gridColumn12;
        private GridColumn gridColumn13;
        private GridColumn gridColumn14;
        private GridColumn gridColumn15;
        private GridColumn gridColumn16;
        private GridColumn gridColumn17;
        private GridColumn gridColumn18;
        private GridColumn gridColumn19;
        private GridColumn gridColumn30;
        private GridColumn gridColumn31;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel2;
        private DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel windowsUIButtonPanel3;
        private OleDbDataAdapter SS_Job_Event_Request;
        private OleDbCommand oleDbCommand19;
        private OleDbCommand oleDbCommand20;
        private OleDbCommand oleDbCommand21;
        private OleDbCommand oleDbCommand22;
        private System.Windows.Forms.Label label5;
        private TextEdit PONumber;
        /// <summary>
        /// Request whose follow-up tasks and stock are saved and reloaded. It starts empty and is
        /// passed unchanged to the follow-up form and to the Request_ID parameters of DA_Task and
        /// DA_Stock.
        /// </summary>
        private string m_RequestID = string.Empty;
        private string m_JobRequestID = string.Empty;

        public FRM_SelfServiceJob()
        {
            InitializeComponent();

            // Page headers are hidden, so the user can reach a page only through the handlers that
            // set SelectedTabPageIndex.
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            //Load Event Type
            this.DA_EventType.Fill(this.DS_Job);
            // All five fills share DS_Job and run before the scheduler labels are built, because
            // the label loop reads the SYSTEM_Job_Status table that DA_Status loads.
            this.DA_StockList.Fill(this.DS_Job);
            this.DA_TaskList.Fill(this.DS_Job);
            this.DA_Jobs.Fill(this.DS_Job);
            this.DA_Status.Fill(this.DS_Job);

            //Setup colours
            this.schedulerControl1.Storage.Appointments.Labels.Clear();
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            // Labels are added in status-row order after the defaults are cleared, so each label's
            // index matches the row's position rather than its Status value.
            foreach (DataRow dr in this.DS_Job.SYSTEM_Job_Status.Rows)
            {
                // Status must parse as an int or the constructor throws. The value times 100 is
                // used as a packed RGB integer of an opaque colour, so status 2 becomes 200.
                this.schedulerControl1.Storage.Appointments.Labels.Add(
                    Color.FromArgb(255, Color.FromArgb(int.Parse(dr["Status"].ToString())*100)), dr["Description"].ToString());
            }
            // Refresh after the labels are rebuilt so existing appointments pick up the new
            // colours. The view is then positioned on the current time.
            this.schedulerStorage1.RefreshData();
            this.schedulerControl1.Start = DateTime.Now;
            
        }

        /// <summary>
        /// Opens the machine card for the focused equipment row. Handled is set first so the grid
        /// does not try to open the cell text as a link itself.
        /// </summary>
        private void repositoryItemHyperLinkEdit1_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            e.Handled = true;
            // Each of ID, Model and Build_Date must be non-null in the focused row. Otherwise
            // ToString or DateTime.Parse throws, and nothing here catches it.
            FRM_MachineCard form_MachineCard = new FRM_MachineCard(gridView1.GetFocusedRowCellValue("ID").ToString());
            
            form_MachineCard.SerialNumber.Text = gridView1.GetFocusedRowCellValue("ID").ToString();
            form_MachineCard.Model.Text = gridView1.GetFocusedRowCellValue("Model").ToString();
            form_MachineCard.BuildDate.Text = DateTime.Parse(gridView1.GetFocusedRowCellValue("Build_Date").ToString()).Date.ToString();

            ((DataTable)gridControl1.DataSource).DataSet.Tables["Equipment_Configuration"].DefaultView.RowFilter = string.Format("Equipment_ID = '{0}'",gridView1.GetFocusedRowCellValue("ID"));
            // The configuration table is reached through the equipment table's own DataSet, so it
            // still works after DS has been replaced by a later location request. The row filter
            // is set on the shared DefaultView and stays in force after the dialog closes.
            form_MachineCard.gridControl2.DataSource = ((DataTable)gridControl1.DataSource).DataSet.Tables["Equipment_Configuration"].DefaultView;

            form_MachineCard.ShowDialog();
            // ShowDialog does not dispose a modal form, so it is released here once the dialog
            // returns.
            form_MachineCard.Dispose();

        }

        /// <summary>
        /// Searches equipment whose ID starts with the serial text. Settings come from
        /// service.config in the application base folder. The server named by Report Server is
        /// probed, with 1000 as the second argument, before any connection is tried. If the probe
        /// fails, only the connectivity message is shown.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            string configPath = string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
            Settings dbSettings = new Settings(configPath);

            DataServicesClient c = null;

            if (RalvaLio.Utils.CheckServer(dbSettings.GetString("Report Server"), 1000))
            {
                try
                {
                    //Call web service
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    // Both ServicePointManager settings apply to the whole process, not just this
                    // client. The callback accepts a certificate only when the SSL policy reports
                    // no errors.
                    ServicePointManager.ServerCertificateValidationCallback =
                    (object certificateSender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
                    //load ralvalio
                    c = new RalvaLio.DataServices.DataServicesClient();
                    // The endpoint comes from the SyncWith setting rather than the binding's
                    // default address. It must be assigned before Open.
                    c.Endpoint.Address = new EndpointAddress(dbSettings.GetString("SyncWith"));
                    c.Open();

                    // If TestConnection returns false, nothing is requested, no message is shown,
                    // and the grid keeps its previous data.
                    if (c.TestConnection())
                    {
                        // Single quotes in the serial are doubled so the text stays inside the
                        // LIKE literal. For example O'B becomes Equipment.ID Like'O''B%'. Empty or
                        // null text gives Like'%', which matches every ID. The AppID value must be
                        // a Guid string, or Guid.Parse throws into the catch.
                        this.DS = c.RequestData(
                            Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")),
                            string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName),
                            "EJOB-SelfServiceEquipmentSearch",
                                string.Format("Equipment.ID Like'{0}%'", (SerialSearch.Text ?? string.Empty).Replace("'", "''")));
                        // Binds to the Equipment table of the new result. The hyperlink handler
                        // relies on the same dataset also holding Equipment_Configuration.
                        gridControl1.DataSource = DS.Tables["Equipment"];
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred getting equipment data\r\nError: " + ex.Message, "Equipment", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The channel is closed only when it reached Opened. A channel that faulted or
                    // never opened is left as it is.
                    if (c != null && c.State == CommunicationState.Opened) { c.Close(); }
                }
            }
            else
            {
                MessageBox.Show("Unable to connect to the server, please check your internet connection", "Server Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button. Null sender and args are
        /// fine because the click handler reads neither.
        /// </summary>
        private void SerialSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar=='\r')
            {
                simpleButton2_Click(null, null);
            }
        }

        /// <summary>
        /// Moves from the search page to page 1 only when an equipment row is selected.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if(gridView1.SelectedRowsCount > 0)
            {
                xtraTabControl1.SelectedTabPageIndex = 1;
                xtraTabControl1.Refresh();
            }
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {            
            // Keeps the selection in step with focus, so SelectedRowsCount decides whether the
            // next button is enabled.
            gridView1.SelectRow(e.FocusedRowHandle);
            simpleButton1.Enabled=(gridView1.SelectedRowsCount > 0);
            DataRow focusedRow = gridView1.GetDataRow(e.FocusedRowHandle);
            // GetDataRow returns null for handles that are not data rows, such as a grid with no
            // rows. The name and address then keep their old text.
            if (focusedRow == null) { return; }
            RName.Text = focusedRow["Name"].ToString();
            RAddress.Text = focusedRow["Address"].ToString();
        }

        private void simpleButton4_Click(object sender, EventArgs e)
        {
            // Setting the index to 2 raises SelectedPageChanged, and that handler loads the
            // locations for the focused equipment's owner.
            xtraTabControl1.SelectedTabPageIndex = 2;
        }

        private void simpleButton6_Click(object sender, EventArgs e)
        {
            // Only warns the user. It does not change page or data, so the wizard stays where it
            // is.
            MessageBox.Show("You have indicated that the registration details for this machine are incorrect\r\n\r\nPLEASE DO NOT PROCEED!!!!\r\n\r\nPlease contact your regional office to update the machine's owner registration", "Registration error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void simpleButton8_Click(object sender, EventArgs e)
        {
            if (gridView2.SelectedRowsCount > 0)
            {
                // Page 3 raises SelectedPageChanged, which loads open events for the chosen
                // location.
                xtraTabControl1.SelectedTabPageIndex = 3;
                xtraTabControl1.Refresh();
            }
        }

        private void gridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            gridView2.SelectRow(e.FocusedRowHandle);
            simpleButton8.Enabled = (gridView2.SelectedRowsCount > 0);
        }

        /// <summary>
        /// Saves pending follow-up edits, then opens the follow-up task form for m_RequestID. If
        /// the form returns OK, the task and stock rows for that request are reloaded.
        /// </summary>
        private void simpleButton27_Click(object sender, EventArgs e)
        {
            FRM_FollowUp_Task f_FollowUp_Task = null;

            try
            {
                // EndCurrentEdit pushes any edit still held in the bound controls into DS_Job
                // first. Without it, Update would not see the change.
                this.BindingContext[this.DS_Job, "Followup"].EndCurrentEdit();
                DA_FollowUp.Update(this.DS_Job);
                
                
                f_FollowUp_Task = new FRM_FollowUp_Task(m_RequestID, string.Empty);
                if (f_FollowUp_Task.ShowDialog() == DialogResult.OK)
                {
                    // Both adapters are re-parameterised with the same request before filling.
                    // This lets the form's added tasks and stock show without reloading the whole
                    // dataset.
                    DA_Task.SelectCommand.Parameters["Request_ID"].Value = m_RequestID;
                    DA_Task.Fill(this.DS_Job);

                    DA_Stock.SelectCommand.Parameters["Request_ID"].Value = m_RequestID;
                    DA_Stock.Fill(this.DS_Job);
                }
            }
            catch
            { 
                MessageBox.Show("An Error occurred adding task please check you have completed all details for the problem", "Add Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (f_FollowUp_Task != null) { f_FollowUp_Task.Dispose(); }
            }
        }

        /// <summary>
        /// Loads data when certain pages are entered. Page 2 fetches locations and page 3 fetches
        /// open events. Entering any other page does nothing here.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            switch (xtraTabControl1.SelectedTabPageIndex)
            { 
                case 2://locations
                    //Dispaly locations

                    DataServicesClient c = null;
                    string configPath = string.Format("{0}service.config", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                    Settings dbSettings = new Settings(configPath);

                    // Uses the same settings, probe, TLS, certificate and endpoint sequence as the
                    // equipment search. Only the request name and filter differ.
                    if (RalvaLio.Utils.CheckServer(dbSettings.GetString("Report Server"), 1000))
                    {
                        try
                        {
                            //Call web service
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                            ServicePointManager.ServerCertificateValidationCallback =
                            (object certificateSender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
                            {
                                return sslPolicyErrors == SslPolicyErrors.None;
                            };
                            //load ralvalio
                            c = new RalvaLio.DataServices.DataServicesClient();
                            c.Endpoint.Address = new EndpointAddress(dbSettings.GetString("SyncWith"));
                            c.Open();

                            if (c.TestConnection())
                            {
                                // The filter joins Entity_ID from the focused equipment row
                                // without quotes, so for owner 42 it sends Entity_ID =42. If no
                                // equipment row is focused, the indexer throws and the catch shows
                                // the locations error.
                                this.DS = c.RequestData(
                                Guid.Parse((string)AppDomain.CurrentDomain.GetData("AppID")),
                                string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName),
                                "EJOB-SelfServiceLocationList", "Entity_ID ="+gridView1.GetFocusedDataRow()["Entity_ID"]);
                                // The result replaces DS, but gridControl1 stays bound to the
                                // equipment table from the earlier result.
                                gridControl2.DataSource=DS.Tables["Locations"];
                                xtraTabControl1.Refresh();
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An error occurred getting the locations\r\nError: " + ex.Message, "Locations", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            if (c != null && c.State == CommunicationState.Opened) { c.Close(); }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Unable to connect to the server, please check your internet connection", "Server Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    break;
                case 3://Open Calls
                    GetOpenEvents();
                    break;
            }
        }

        /// <summary>
        /// Shows the details of the focused open call or notice in a modal form. Every conversion
        /// and lookup is inside the try, so any bad value ends in one error message and the form is
        /// still disposed.
        /// </summary>
        private void repositoryItemHyperLinkEdit3_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            FRM_SelfServiceJob_OpenEvent f_OpenEvent = null;

            try
            {
                e.Handled = true;

                f_OpenEvent = new FRM_SelfServiceJob_OpenEvent();
                // ID must parse as a long and Creation_Date as a date. The notes are passed as
                // HTML to the rich editor.
                f_OpenEvent.m_ArticleID = long.Parse(gridView3.GetFocusedRowCellValue("ID").ToString());
                f_OpenEvent.textEdit1.Text = gridView3.GetFocusedRowCellValue("Reference").ToString();
                f_OpenEvent.dateEdit1.Text = DateTime.Parse(gridView3.GetFocusedRowCellValue("Creation_Date").ToString()).Date.ToString();
                f_OpenEvent.textEdit2.Text = gridView3.GetFocusedRowCellValue("Subject").ToString();
                f_OpenEvent.EventType.EditValue = gridView3.GetFocusedRowCellValue("Type");
                f_OpenEvent.richEditControl1.HtmlText = gridView3.GetFocusedRowCellValue("notes").ToString();

                // The filter is written unquoted, so the ID value must be numeric, for example ID
                // = 17. Like the equipment filter, it stays on the shared DefaultView after the
                // dialog closes.
                this.DSB.Tables["Event_Task"].DefaultView.RowFilter = string.Format("ID = {0}", gridView3.GetFocusedRowCellValue("ID"));
                f_OpenEvent.gridControl1.DataSource = this.DSB.Tables["Event_Task"].DefaultView;


                f_OpenEvent.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred viewing Open Call / Notice Details\r\nError:"+ex.Message, "Open Call / Notice", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if(f_OpenEvent!=null){f_OpenEvent.Dispose();}
            }
        }

        private void windowsUIButtonPanel1_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            // Maps a button's visible position to a view: 1 Day, 2 Month, 3 Week, 4 Work Week. Any
            // other index, including 0, leaves the view unchanged, so reordering the buttons
            // changes this mapping.
            switch (e.Button.Properties.VisibleIndex)
            {
                case 1:
                    this.schedulerControl1.ActiveViewType = SchedulerViewType.Day;
                    break;
                case 2:
                    this.schedulerControl1.ActiveViewType = SchedulerViewType.Month;
                    break;
                case 3:
                    this.schedulerControl1.ActiveViewType = SchedulerViewType.Week;
                    break;
                case 4:
                    this.schedulerControl1.ActiveViewType = SchedulerViewType.WorkWeek;
                    break;
            }
        }

        /// <summary>
        /// Replaces the built-in appointment editor with CustomAppointmentForm1 and returns its
        /// DialogResult to the scheduler.
        /// </summary>
        private void schedulerControl1_EditAppointmentFormShowing_1(object sender, DevExpress.XtraScheduler.AppointmentFormEventArgs e)
        {
            // Handle the EditAppointmentFormShowing event to display a custom form.
            using (CustomAppointmentForm1 form = new CustomAppointmentForm1((SchedulerControl)sender, e.Appointment, e.OpenRecurrenceForm))
            {
                e.DialogResult = form.ShowDialog();
                // Without Handled the scheduler would also open its default editor after this one
                // closes.
                e.Handled = true; //-  inform the schesuler that you already opened and disposed the editing form 
            }
        }

        private void simpleButton20_Click(object sender, EventArgs e)
        {
            // Page 5 is reached only from the scheduler step, once an interval is selected.
            xtraTabControl1.SelectedTabPageIndex = 5;
        }

        private void schedulerControl1_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the next step disabled until the scheduler reports a selected time interval.
            simpleButton20.Enabled = (schedulerControl1.SelectedInterval != null);
        }
    }
}
