/*
 * Collects a type, subject and notes for the equipment ID given to the constructor. On Send, it
 * asks the sync server named in service.config to run "EJob-SelfService_Event_Add" with these
 * values as name=value strings. The dialog closes with OK only after the request returns. Any
 * failure, from reading the config to the call itself, is reported and leaves the dialog open for
 * another try.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RalvaLio
{
    //====================================================================================
    // Reports a new call or notice for a machine on the data server
    // ("EJob-SelfService_Event_Add"); OK once the server has it.
    //====================================================================================
    public class FRM_SelfServiceEvent : XtraForm
    {
        private readonly string m_EquipmentID;
        private readonly TextEdit m_Subject = new TextEdit();
        private readonly ComboBoxEdit m_Type = new ComboBoxEdit();
        private readonly MemoEdit m_Notes = new MemoEdit();

        public FRM_SelfServiceEvent(string eventID, string equipmentID, string reference)
        {
            m_EquipmentID = equipmentID;
            m_Type.Properties.Items.AddRange(new object[] { "Call", "Notice" });
            m_Type.EditValue = "Call";
            SimpleButton send = new SimpleButton { Text = "Send" };
            send.Click += Send_Click;
            DialogLayout.Build(this, "Report an Open Call / Notice", m_Notes, new object[] { "Machine", new Label { Text = equipmentID }, "Type", m_Type, "Subject", m_Subject },
                DialogLayout.Button("Cancel", DialogResult.Cancel), send);
        }

        private void Send_Click(object sender, EventArgs e)
        {
            // Trim makes a subject of only spaces count as empty.
            if (m_Subject.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter the subject", "Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DataServices.DataServicesClient da = null;
            try
            {
                Settings config = new Settings(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "service.config");
                da = new DataServices.DataServicesClient();
                // The address comes from the SyncWith entry of service.config in the application
                // folder and replaces the client's own endpoint address.
                da.Endpoint.Address = new EndpointAddress(config.GetString("SyncWith"));
                da.Open();
                // The app ID is the one OpenApp stored; when it is missing or not a GUID this line
                // throws and the catch reports it. Each argument goes as "@Name=value", with
                // Notice sent as Type 10000 and anything else as 100.
                da.RequestOperation(Guid.Parse(AppDomain.CurrentDomain.GetData("AppID").ToString()), Environment.UserDomainName + "\\" + Environment.UserName, "EJob-SelfService_Event_Add",
                    new[] { "@Equipment_ID=" + m_EquipmentID, "@Type=" + (m_Type.Text == "Notice" ? 10000 : 100), "@Subject=" + m_Subject.Text, "@notes=" + m_Notes.Text });
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to send the report, please check your internet connection and try again\r\nError: " + ex.Message, "Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The client is closed only if it reached Opened; when creation or Open failed it
                // is left as it is.
                if (da != null && da.State == CommunicationState.Opened) { da.Close(); }
            }
        }
    }
}
