/*
 * Saves a self-service job and handles the form's other buttons. The submit handler first writes
 * the job, its follow-up events, their tasks and their stock lines into the local DS_Job tables
 * through the table adapters. It then copies those tables into a new DataSet and sends it to the
 * remote data service. The address buttons add or amend a customer location on the server and
 * reload the location grid. GetOpenEvents fills DSB with the focused equipment's open events, and
 * the submit handler reads those events back from DSB. The other handlers switch tab pages, check
 * the contact name, close the form or minimise the main window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.ServiceModel;
using System.Net;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace RalvaLio
{
    public partial class FRM_SelfServiceJob : Form
    {
        /// <summary>
        /// Runs in two phases: a local save, done only while m_JobRequestID is empty, then a send
        /// to the server. Setting m_JobRequestID in the first phase means a second click after a
        /// failed send skips the local inserts and just resends the stored tables. Every error is
        /// caught and shown in labelControl12, and the buttons hidden at the start are not shown
        /// again. The finally block only enables simpleButton23.
        /// </summary>
        private void simpleButton28_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the finally block can close it whatever step fails.
            DataServices.DataServicesClient da = null;
            try
            {
                // Hiding the action buttons stops a second click during the save. Refresh repaints
                // at once, because all the work that follows runs on the UI thread and would
                // otherwise block painting.
                this.simpleButton28.Visible = false;
                this.simpleButton24.Visible = false;
                this.simpleButton22.Visible = false;
                this.Refresh();
                memoEdit1.Visible = false;
                progressPanel1.Visible = true;
                labelControl12.Visible = true;
                labelControl12.Text = "Saving Job...";
                this.Refresh();
                // Add to Local DB
                if (m_JobRequestID == string.Empty)
                {
                    // Pending edits on Followup must be ended before the adapter writes, or the
                    // row still being edited would not be included.
                    BindingContext[DS_Job, "Followup"].EndCurrentEdit();
                    DA_FollowUp.Update(DS_Job);

                    // Add the event SS_Job Table
                    this.BindingContext[DS_Job, "SS_Job"].AddNew();
                    // AddNew makes the new row the current one, so reading Current gives back the
                    // row just added.
                    DataRowView dr = (DataRowView)BindingContext[DS_Job, "SS_Job"].Current;
                    // This GUID is both the job's key in the link tables written below and the
                    // flag that stops the local save from running twice.
                    this.m_JobRequestID = Guid.NewGuid().ToString();
                    dr["Request_ID"] = m_JobRequestID;
                    dr["Job_ID"] = -1;
                    dr["Status"] = 8900;

                    // Equipment and customer come from the focused row of gridView1, the location
                    // from gridView2. If no row is focused, GetDataRow gives null, the indexer
                    // throws, and the catch block reports the error before anything is written to
                    // SS_Job.
                    dr["Equipment_ID"] = gridView1.GetFocusedRowCellValue("ID");
                    dr["Customer"] = gridView1.GetDataRow(gridView1.FocusedRowHandle)["Entity_ID"].ToString();
                    dr["Location"] = gridView2.GetDataRow(gridView2.FocusedRowHandle)["ID"].ToString();
                    dr["Contact"] = CName.Text;
                    dr["Email"] = CEmail.Text;
                    dr["Reference"] = PONumber.Text;

                    // The job window is whatever interval is selected in the scheduler at the
                    // moment of the click.
                    dr["Start"] = this.schedulerControl1.SelectedInterval.Start;
                    dr["End"] = schedulerControl1.SelectedInterval.End;

                    dr["LastChange"] = DateTime.Now;
                    dr["Dirty"] = true;

                    // The row is committed to the binding first and only then written by the
                    // SS_Job adapter, so the update sees it.
                    BindingContext[DS_Job, "SS_Job"].EndCurrentEdit();
                    SS_Job.Update(DS_Job);

                    // DSB stays null until GetOpenEvents succeeds. In that case only the job row
                    // is saved and no events are attached.
                    if (DSB != null)
                    {
                        foreach (DataRow dr1 in DSB.Tables["Event"].Rows)
                        {
                            // Process and Type are read as text and parsed. A blank Process value
                            // throws FormatException, and a Type above 32767 overflows
                            // short.Parse; both end in the catch block. For example, Process True
                            // with Type 500 makes a full follow-up record, Process True with Type
                            // 12000 only adds a link row, and Process False skips the event.
                            if (bool.Parse(dr1["Process"].ToString()) && short.Parse(dr1["Type"].ToString()) < 10000)
                            {  // Open activities create the activity
                                // Add the main event Followup table
                                this.BindingContext[DS_Job, "Followup"].AddNew();
                                DataRowView dr2 = (DataRowView)BindingContext[DS_Job, "Followup"].Current;
                                // Each follow-up gets its own GUID, separate from the job's. Its
                                // tasks and stock lines below use this GUID as their Request_ID.
                                dr2["Request_ID"] = Guid.NewGuid().ToString();
                                dr2["Job_ID"] = -1;
                                dr2["Status"] = 8900;   // Unprocessed event status
                                dr2["Dirty"] = true;

                                dr2["Equipment_ID"] = gridView1.GetFocusedRowCellValue("ID");

                                dr2["LastChange"] = DateTime.Now;
                                dr2["Active_Date"] = DateTime.Now;
                                dr2["Event_Type"] = 15900;      // SAF+ Event Type
                                dr2["Subject"] = dr1["ID"].ToString();  // This is the "SAF_Event" record ID

                                BindingContext[DS_Job, "Followup"].EndCurrentEdit();
                                // Each follow-up is written straight away, before its link row and
                                // tasks are added.
                                DA_FollowUp.Update(DS_Job);

                                // Add the event to the job
                                this.BindingContext[DS_Job, "SS_Job_Event_Request"].AddNew();
                                DataRowView dr4 = (DataRowView)BindingContext[DS_Job, "SS_Job_Event_Request"].Current;
                                // This link row ties the job's request ID to the follow-up's
                                // request ID, so the server can tell which events belong to the
                                // job.
                                dr4["Job_Request_ID"] = m_JobRequestID;
                                dr4["Event_Request_ID"] = dr2["Request_ID"].ToString();
                                BindingContext[DS_Job, "SS_Job_Event_Request"].EndCurrentEdit();
                                SS_Job_Event_Request.Update(DS_Job);
                                // Now process task and Stock records
                                // Tasks First
                                foreach (DataRow dr3 in DSB.Tables["Event_Task"].Rows)
                                {
                                    // Every Event_Task row is scanned for each event, and matches
                                    // are found by comparing the IDs as text, so the two ID
                                    // columns do not need the same type.
                                    if (dr3["ID"].ToString() == dr1["ID"].ToString())
                                    {
                                        // Add the task
                                        this.BindingContext[DS_Job, "Followup_Task"].AddNew();
                                        DataRowView drTask = (DataRowView)BindingContext[DS_Job, "Followup_Task"].Current;
                                        drTask["Request_ID"] = dr2["Request_ID"];
                                        drTask["Task_ID"] = dr3["Task_ID"];
                                        drTask["Status"] = 8900;   // Task Unprocessed
                                        drTask["Dirty"] = true;
                                        drTask["LastChange"] = DateTime.Now;
                                        // Each task row is ended here, but the adapter writes them
                                        // all in one update after the loop.
                                        drTask.EndEdit();
                                    }
                                }
                                DA_Task.Update(DS_Job);
                                // Now the Stock
                                foreach (DataRow dr3 in DSB.Tables["Event_Task_Stock"].DefaultView.Table.Rows)
                                {
                                    // DefaultView.Table is the table itself, so every stock row is
                                    // scanned, whatever filter the view has. Quantity starts at 0
                                    // and the event's quantity goes into Quantity_Used.
                                    if (dr3["ID"].ToString() == dr1["ID"].ToString())
                                    {
                                        // Add the stock
                                        this.BindingContext[DS_Job, "Followup_Task_Stock"].AddNew();
                                        DataRowView drStock = (DataRowView)BindingContext[DS_Job, "Followup_Task_Stock"].Current;
                                        drStock["Request_ID"] = dr2["Request_ID"];
                                        drStock["Task_ID"] = dr3["Task_ID"];
                                        drStock["Stock_ID"] = dr3["Stock_ID"];
                                        drStock["Quantity"] = 0;
                                        drStock["Quantity_Used"] = dr3["Quantity"];
                                        drStock.EndEdit();
                                    }
                                }
                                DA_Stock.Update(DS_Job);
                            }
                            else if (bool.Parse(dr1["Process"].ToString()))
                            {
                                // Link Notice Record
                                this.BindingContext[DS_Job, "SS_Job_Event"].AddNew();
                                // Events with Process set and a Type of 10000 or more only get a
                                // link to the job. These link rows build up here and are written
                                // once after the loop.
                                DataRowView dr4 = (DataRowView)BindingContext[DS_Job, "SS_Job_Event"].Current;
                                dr4["Job_Request_ID"] = m_JobRequestID;
                                dr4["Event_ID"] = dr1["ID"];
                                dr4.EndEdit();
                            }
                        } // loop through event records to process
                        SS_Job_Event.Update(DS_Job); // The event links are rows of DS_Job (not of DSB, the server's DataSet)
                    }
                }
                // The server step runs on every click, whether or not the local save ran on this
                // click.
                this.labelControl12.Text = "Connecting To Server...";
                this.Refresh();
                // Connection settings are read from service.config in the application's base
                // folder.
                Settings config = new Settings(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "service.config");
                // If this check fails, nothing is sent. The job stays in the local tables and the
                // user is told it is queued.
                if (Utils.CheckServer(config.GetString("Report Server"), 1000))
                {
                    // Both settings are process-wide on ServicePointManager, so they also apply to
                    // every later HTTPS connection in the app. The callback accepts a certificate
                    // only when no SSL policy errors were reported.
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate
                       (object s,
                        X509Certificate certificate,
                        X509Chain chain,
                        SslPolicyErrors sslPolicyErrors)
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };

                    da = new DataServices.DataServicesClient();
                    // The endpoint address from SyncWith must be set before Open, because it
                    // cannot be changed once the channel is open.
                    da.Endpoint.Address = new EndpointAddress(config.GetString("SyncWith"));
                    da.Open();
                    // When TestConnection returns false, nothing is sent and no message appears;
                    // the label still reads "Connecting To Server...".
                    if (da.TestConnection())
                    {
                        this.labelControl12.Text = "Submitting Job Request...";
                        this.Refresh();
                        // We need to take the current state of the job an put it in another dataset
                        // If we send entire dataset for each update we overwrite records with same ID
                        // This happens when assignigning labour after the event email
                        // So remve the FK constraits and copy across selectively
                        DataSet tmp = new DataSet();
                        // Clone copies only one table's schema, so tmp has no relations between
                        // its tables. Rows added from ItemArray are new rows in the Added state.
                        // Every row currently in each DS_Job table is sent, not only the rows
                        // added by this click.
                        tmp.Tables.Add(DS_Job.Tables["SS_Job"].Clone());
                        foreach (DataRow dr in DS_Job.SS_Job.Rows)
                        {
                            tmp.Tables["SS_Job"].Rows.Add(dr.ItemArray);
                        }
                        tmp.Tables.Add(DS_Job.Tables["FollowUp"].Clone());
                        foreach (DataRow dr in DS_Job.FollowUp.Rows)
                        {
                            tmp.Tables["FollowUp"].Rows.Add(dr.ItemArray);
                        }
                        tmp.Tables.Add(DS_Job.Tables["FollowUp_Task"].Clone());
                        foreach (DataRow dr in DS_Job.FollowUp_Task.Rows)
                        {
                            tmp.Tables["FollowUp_Task"].Rows.Add(dr.ItemArray);
                        }
                        tmp.Tables.Add(DS_Job.Tables["FollowUp_Task_Stock"].Clone());
                        foreach (DataRow dr in DS_Job.FollowUp_Task_Stock.Rows)
                        {
                            tmp.Tables["FollowUp_Task_Stock"].Rows.Add(dr.ItemArray);
                        }
                        tmp.Tables.Add(DS_Job.Tables["SS_Job_Event_Request"].Clone());
                        foreach (DataRow dr in DS_Job.SS_Job_Event_Request.Rows)
                        {
                            tmp.Tables["SS_Job_Event_Request"].Rows.Add(dr.ItemArray);
                        }
                        tmp.Tables.Add(DS_Job.Tables["SS_Job_Event"].Clone());
                        foreach (DataRow dr in DS_Job.SS_Job_Event.Rows)
                        {
                            tmp.Tables["SS_Job_Event"].Rows.Add(dr.ItemArray);
                        }
                        // The call carries the AppID stored in the AppDomain, the user as
                        // domain\name, and the store operation name. The success text is set only
                        // after the call returns without throwing.
                        da.StoreData(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJob-SelfService_Job_Store", tmp);
                        this.labelControl12.Text = "Your job has been submitted for processing";
                    }
                }
                else
                {
                    MessageBox.Show("Unable to connect to the server, please check your internet connection" + "\r\n" +
                                    "Your job will be queued and submitted as soon as a connection is available", "Server Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.labelControl12.Text = "Your Job has been queued for later syncronisation";
                }
            }
            catch (Exception ex)
            {
                // The error shows only in the label; nothing is rethrown and the local rows
                // already written remain.
                this.labelControl12.Text = string.Format("Error Submitting Job Request, Error {0}", ex.Message);
                this.Refresh();
            }
            finally
            {
                if (da != null)
                {
                    // The client is closed only when it is open; a client in any other state is
                    // left as it is.
                    if (da.State == CommunicationState.Opened)
                        da.Close();
                }
                // This enables the button whose handler closes the form with DialogResult.OK.
                simpleButton23.Enabled = true;
            }
        }

   

        /// <summary>
        /// Counts the ticked Process values in the underlying table of gridView3's source, so rows
        /// hidden by a grid filter also count. Moves to page 4 only if at least one event is
        /// ticked.
        /// </summary>
        private void simpleButton17_Click(object sender, EventArgs e)
        {
            int Count = 0;
            foreach (DataRow dr in (gridView3.DataSource as DataView).Table.Rows)
            {
                if(bool.Parse(dr["Process"].ToString()))
                    Count++;
            }
            if (Count > 0)
            {
                xtraTabControl1.SelectedTabPageIndex = 4;
            }
            else
            {
                MessageBox.Show("Please select some open calls / notices to process ", "Event Selection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Page indexes are positions in xtraTabControl1, so reordering the pages changes where
        /// each button goes.
        /// </summary>
        private void simpleButton22_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = 4;
        }

        private void simpleButton10_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = 2;
        }

        private void simpleButton7_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = 1;
        }

        /// <summary>
        /// Closes the form with OK, so the caller can tell a completed submission from a cancel.
        /// </summary>
        private void simpleButton23_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Chooses the action by the button's visible position: 0 adds an address and 1 edits one.
        /// Hiding or reordering the buttons changes which case runs, and any other index does
        /// nothing.
        /// </summary>
        private void windowsUIButtonPanel2_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            FRM_AddressAdd dlg = null;
            DataServices.DataServicesClient da = null;
            switch (e.Button.Properties.VisibleIndex)
            {
                case 0: //  "Add Address":
                    try
                    {
                        dlg = new FRM_AddressAdd();
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // Save the new address to the customer record
                            // commit the data immediatelty to the database
                            Settings config = new Settings(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "service.config");
                            // If the server check fails, the new address is dropped without any
                            // message.
                            if (Utils.CheckServer(config.GetString("Report Server"), 1000))
                            {
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate
                                   (object s,
                                    X509Certificate certificate,
                                    X509Chain chain,
                                    SslPolicyErrors sslPolicyErrors)
                                {
                                    return sslPolicyErrors == SslPolicyErrors.None;
                                };

                                da = new DataServices.DataServicesClient();
                                da.Endpoint.Address = new EndpointAddress(config.GetString("SyncWith"));
                            
                                // Each parameter is a single "@Name = value" string, with the edit
                                // value joined in as text. A null value leaves nothing after the
                                // equals sign, but a null Country throws on ToString, and the
                                // catch block shows its generic message.
                                List<string> strParams = new List<string>();
                                strParams.Add("@Entity_ID = " + gridView1.GetFocusedDataRow()["Entity_ID"].ToString());
                                strParams.Add("@Address_Line1=" + dlg.Add1.EditValue);
                                strParams.Add("@Address_Line2 =" + dlg.Add2.EditValue);
                                strParams.Add("@Address_Line3 =" + dlg.Add3.EditValue);
                                strParams.Add("@Address_Line4 =" + dlg.Add4.EditValue);
                                strParams.Add("@City =" + dlg.City.EditValue);
                                strParams.Add("@County =" + dlg.County.EditValue);
                                strParams.Add("@Post_Code =" + dlg.PostCode.EditValue);
                                strParams.Add("@Country_Code =" + dlg.Country.EditValue.ToString());
                                da.Open();
                                if (da.TestConnection())
                                {
                                    // After the server creates the address, the location list is
                                    // fetched again for the focused customer. gridControl2 is
                                    // rebound to it and page 2 is shown, so the new address can be
                                    // selected.
                                    da.RequestOperation(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJob-SelfService_Location_Add", strParams.ToArray());
                                    // Refresh the data
                                    DS = da.RequestData(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJOB-SelfServiceLocationList", "Entity_ID =" + gridView1.GetFocusedDataRow()["Entity_ID"]);

                                    gridControl2.DataSource = DS.Tables["Locations"];
                                    this.xtraTabControl1.SelectedTabPageIndex = 2;
                                    this.xtraTabControl1.Refresh();
                                }
                            }
                        }
                    }
                    catch(Exception)
                    {
                        MessageBox.Show("Unable to save the address connect to the server, please check your internet connection and try again",
                            "Address Creation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    finally
                    {
                        // The dialog is always disposed, and the client is closed whenever it was
                        // created, whatever its state.
                        if (dlg != null)
                            dlg.Dispose();
                        if (da != null)
                            da.Close();
                        GC.Collect();
                    }
                    break;
                case 1:  //" Edit Address":
                    try
                    {
                        dlg = new FRM_AddressAdd();
                        // The edit dialog is filled from gridView2's focused location. With no
                        // focused row, GetFocusedDataRow gives null and the indexer throws into
                        // the catch block.
                        dlg.Add1.EditValue = this.gridView2.GetFocusedDataRow()["Address_Line1"];
                        dlg.Add2.EditValue = this.gridView2.GetFocusedDataRow()["Address_Line2"];
                        dlg.Add3.EditValue = this.gridView2.GetFocusedDataRow()["Address_Line3"];
                        dlg.Add4.EditValue = this.gridView2.GetFocusedDataRow()["Address_Line4"];
                        dlg.City.EditValue = this.gridView2.GetFocusedDataRow()["City"];
                        dlg.County.EditValue = this.gridView2.GetFocusedDataRow()["County"];
                        dlg.PostCode.EditValue = this.gridView2.GetFocusedDataRow()["Post_Code"];
                        dlg.Country.EditValue = this.gridView2.GetFocusedDataRow()["Country_Code"];
                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            Settings config = new Settings(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "service.config");
                            if (Utils.CheckServer(config.GetString("Report Server"), 1000))
                            {
                                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate
                                   (object s,
                                    X509Certificate certificate,
                                    X509Chain chain,
                                    SslPolicyErrors sslPolicyErrors)
                                {
                                    return sslPolicyErrors == SslPolicyErrors.None;
                                };

                                da = new DataServices.DataServicesClient();
                                da.Endpoint.Address = new EndpointAddress(config.GetString("SyncWith"));
                              
                                List<string> strParams = new List<string>();
                                // The amend request keys on the location's own ID, not the
                                // customer's Entity_ID. The list reload that follows still filters
                                // by gridView1's customer.
                                strParams.Add("@ID = " + this.gridView2.GetFocusedDataRow()["ID"].ToString());
                                strParams.Add("@Address_Line1=" + dlg.Add1.EditValue);
                                strParams.Add("@Address_Line2 =" + dlg.Add2.EditValue);
                                strParams.Add("@Address_Line3 =" + dlg.Add3.EditValue);
                                strParams.Add("@Address_Line4 =" + dlg.Add4.EditValue);
                                strParams.Add("@City =" + dlg.City.EditValue);
                                strParams.Add("@County =" + dlg.County.EditValue);
                                strParams.Add("@Post_Code =" + dlg.PostCode.EditValue);
                                strParams.Add("@Country_Code =" + dlg.Country.EditValue.ToString());
                                da.Open();
                                if (da.TestConnection())
                                {
                                    da.RequestOperation(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJob-SelfService_Location_Amend", strParams.ToArray());
                                    // Refresh the data
                                    DS = da.RequestData(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJOB-SelfServiceLocationList", "Entity_ID =" + gridView1.GetFocusedDataRow()["Entity_ID"]);
                                    gridControl2.DataSource = DS.Tables["Locations"];
                                    this.xtraTabControl1.SelectedTabPageIndex = 2;
                                    this.xtraTabControl1.Refresh();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Unable to save the address connect to the server, please check your internet connection and try again",
                            "Address Creation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    finally
                    {
                        if (dlg != null)
                            dlg.Dispose();
                        if (da != null)
                            da.Close();
                        GC.Collect();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the event dialog for the focused equipment. When that dialog returns OK, the open
        /// events are reloaded so the new event appears in gridView3 and in DSB.
        /// </summary>
        private void windowsUIButtonPanel3_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            switch (e.Button.Properties.VisibleIndex)
            {
                case 0: //  "Report Event":
                    FRM_SelfServiceEvent dlg = new FRM_SelfServiceEvent(string.Empty, this.gridView1.GetFocusedRowCellValue("ID").ToString(), string.Empty);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        GetOpenEvents();
                    }
                    if (dlg != null)
                        dlg.Dispose();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Replaces DSB with the server's open events for the focused equipment and binds the Event
        /// table to gridControl3. It then links tasks and stock to their events and makes every
        /// column writable. On any failure it shows a message and leaves the grid with whatever was
        /// bound by then.
        /// </summary>
        private void GetOpenEvents()
        {
            DataServices.DataServicesClient da = null;
            Settings config = new Settings(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "service.config");
            if (Utils.CheckServer(config.GetString("Report Server"), 1000))
            {
                try
                {
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate
                       (object s,
                        X509Certificate certificate,
                        X509Chain chain,
                        SslPolicyErrors sslPolicyErrors)
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };

                    da = new DataServices.DataServicesClient();
                    da.Endpoint.Address = new EndpointAddress(config.GetString("SyncWith"));
                    da.Open();
                    if (da.TestConnection())
                    {
                        // The equipment ID is put inside single quotes in the filter text sent to
                        // the server.
                        DSB = da.RequestData(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), System.Environment.UserDomainName + "\\" + System.Environment.UserName, "EJOB-SelfServiceOpenEvents", string.Format("Equipment_ID ='{0}'", gridView1.GetFocusedRowCellValue("ID")));
                        gridControl3.DataSource = DSB.Tables["Event"];
                        // Add the task and stock data relations
                        DSB.Tables["Event"].ChildRelations.Add("Event_Task_R", DSB.Tables["Event"].Columns["ID"],
                                    DSB.Tables["Event_Task"].Columns["ID"]);
                        // The relations join Event to Event_Task on ID, and Event_Task to
                        // Event_Task_Stock on ID plus Task_ID. This Add overload also creates
                        // constraints, so duplicate parent keys, or child rows without a parent,
                        // throw into the catch block after the grid is already bound.
                        DSB.Tables["Event_Task"].ChildRelations.Add("Event_Task_Stock_R", new DataColumn[] { DSB.Tables["Event_Task"].Columns["ID"], DSB.Tables["Event_Task"].Columns["Task_ID"] }, 
                                     new DataColumn[] { DSB.Tables["Event_Task_Stock"].Columns["ID"], DSB.Tables["Event_Task_Stock"].Columns["Task_ID"] });
                        // Columns returned by the service may be read-only. Clearing the flag lets
                        // the grid change values such as Process, which the submit handler reads.
                        foreach(DataColumn dc in DSB.Tables["Event"].Columns)
                        {
                            dc.ReadOnly = false;
                        }
                        foreach (DataColumn dc in DSB.Tables["Event_Task"].Columns)
                        {
                            dc.ReadOnly = false;
                        }
                        foreach (DataColumn dc in DSB.Tables["Event_Task_Stock"].Columns)
                        {
                            dc.ReadOnly = false;
                        }
                        this.xtraTabControl1.Refresh();
                    }
                }
                catch (Exception ex)
                {
                    // The return inside the catch still runs the finally block, so the client is
                    // closed.
                    MessageBox.Show("An error occurred requesting getting Safety Events" + "\r\n" +
                                    "Error:" + ex.Message, "Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    if (da != null)
                    {
                        if (da.State == CommunicationState.Opened)
                            da.Close();
                    }
                }
            }
            else
            {
                MessageBox.Show("Unable to connect to the server, please check your internet connection", "Server Connectivity", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
 
        }

        private void labelControl13_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A blank name is allowed. Any other name must still contain a space after trimming, or
        /// validation is cancelled and focus stays on the field. For example, "Ann" and "  Ann  "
        /// are rejected, while "Ann Lee" passes.
        /// </summary>
        private void CName_Validating(object sender, CancelEventArgs e)
        {
            if (this.CName.Text.Trim() != string.Empty)
            {
                if (!CName.Text.Trim().Contains(" "))
                {
                    e.Cancel = true;
                    MessageBox.Show("Please ensure that the contact name contains both the persons Forename and Surname", "Contact Name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void simpleButton16_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = 2;
        }

        /// <summary>
        /// Closes with Cancel and does not undo any rows already written to the local tables.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void simpleButton19_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = 3;

        }

        /// <summary>
        /// Minimises every open form whose name is "MAIN" in any letter case. The ToUpper
        /// comparison makes the check ignore case.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            foreach(Form f in Application.OpenForms)
            {
                if (f.Name.ToUpper() == "MAIN")
                    f.WindowState = FormWindowState.Minimized;
            }

        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base Form release its handle.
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
