using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The self-service job wizard, from the EJob app's "Self Service Job" tile.
    //====================================================================================
    [Collection("Server")]
    public class FRM_SelfServiceJobTests
    {
        private readonly ServerFixture m_Server;

        public FRM_SelfServiceJobTests(ServerFixture server)
        {
            m_Server = server;
        }

        // Opens the wizard from the start and runs the steps on it; the form is closed after them.
        public static DialogResult InWizard(Action<FRM_SelfServiceJob> steps)
        {
            Exception error = null;
            DialogResult result = DialogResult.None;
            using (FRM_Main main = StartTests.Start())
            {
                UI.ClickTile(main, "Service Jobs");
                UI.Pump();
                UI.WhenShown<FRM_SelfServiceJob>(f =>
                {
                    f.FormClosed += (s, e) => result = f.DialogResult;
                    try { steps(f); }
                    catch (Exception ex) { error = ex; }
                    finally { if (f.Visible) f.Close(); }
                });
                UI.ClickTile(main, "Self Service Job");
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        public static void Search(FRM_SelfServiceJob f, string serial)
        {
            UI.Field<TextEdit>(f, "SerialSearch").Text = serial;
            UI.Call(f, "simpleButton2_Click", null, EventArgs.Empty);
        }

        private static int Page(FRM_SelfServiceJob f) => UI.Field<XtraTabControl>(f, "xtraTabControl1").SelectedTabPageIndex;

        private static void Click(FRM_SelfServiceJob f, string button) => UI.Call(f, button + "_Click", null, EventArgs.Empty);

        private static void PanelClick(FRM_SelfServiceJob f, string panel, int index)
        {
            WindowsUIButtonPanel p = UI.Field<WindowsUIButtonPanel>(f, panel);
            UI.Call(f, panel + "_ButtonClick", p, new ButtonEventArgs(p.Buttons[index]));
        }

        // Machine RV1001, owner confirmed, first address picked: the open calls page.
        private static void ToOpenCalls(FRM_SelfServiceJob f)
        {
            Search(f, "RV1001");
            UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
            Click(f, "simpleButton1");
            Click(f, "simpleButton4");
            UI.Field<GridView>(f, "gridView2").FocusedRowHandle = 0;
            Click(f, "simpleButton8");
        }

        [Fact]
        public void SearchPickAndViewTheMachineCard()
        {
            int all = -1, none = -1, configRows = -1;
            string owner = null, serial = null;
            bool next = false;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV");
                all = UI.Field<GridView>(f, "gridView1").RowCount;
                UI.Field<TextEdit>(f, "SerialSearch").Text = "XX";
                UI.Call(f, "SerialSearch_KeyPress", null, new KeyPressEventArgs('\r'));
                none = UI.Field<GridView>(f, "gridView1").RowCount;
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                owner = UI.Field<TextEdit>(f, "RName").Text;
                next = UI.Field<SimpleButton>(f, "simpleButton1").Enabled;
                UI.WhenShown<FRM_MachineCard>(card =>
                {
                    serial = card.SerialNumber.Text;
                    configRows = ((DataView)card.gridControl2.DataSource).Count;
                    card.Close();
                });
                UI.Call(f, "repositoryItemHyperLinkEdit1_OpenLink", null, new DevExpress.XtraEditors.Controls.OpenLinkEventArgs("RV1001"));
            }));
            Assert.Equal(2, all);
            Assert.Equal(0, none);
            Assert.Equal("Ralva Farms Ltd", owner);
            Assert.True(next);
            Assert.Equal("RV1001", serial);
            Assert.Equal(2, configRows);
        }

        [Fact]
        public void WithTheServerDownTheSearchSaysSo()
        {
            string message = null;
            UI.Run(() => InWizard(f =>
            {
                m_Server.Stop();
                try
                {
                    Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                    Search(f, "RV1001");
                    message = answer();
                }
                finally
                {
                    m_Server.Start();
                }
            }));
            Assert.Contains("An error occurred getting equipment data", message);
        }

        [Fact]
        public void TheOwnerIsConfirmedOrRefused()
        {
            string warning = null;
            int refused = -1, confirmed = -1, addresses = -1;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                Click(f, "simpleButton1");
                Func<string> answer = UI.AnswerMessage(DialogResult.OK);
                Click(f, "simpleButton6");
                warning = answer();
                refused = Page(f);
                Click(f, "simpleButton4");
                confirmed = Page(f);
                addresses = UI.Field<GridView>(f, "gridView2").RowCount;
            }));
            Assert.Contains("PLEASE DO NOT PROCEED", warning);
            Assert.Equal(1, refused);
            Assert.Equal(2, confirmed);
            Assert.True(addresses >= 2);
        }

        [Fact]
        public void AddressesAreAddedAmendedAndPicked()
        {
            int added = -1;
            string amended = null;
            bool next = false;
            UI.Run(() => InWizard(f =>
            {
                Search(f, "RV1001");
                UI.Field<GridView>(f, "gridView1").FocusedRowHandle = 0;
                Click(f, "simpleButton1");
                Click(f, "simpleButton4");
                UI.WhenShown<FRM_AddressAdd>(d => { d.Add1.Text = "West Barn"; d.City.Text = "Ashby"; d.DialogResult = DialogResult.OK; });
                PanelClick(f, "windowsUIButtonPanel2", 0);
                GridView view = UI.Field<GridView>(f, "gridView2");
                added = view.RowCount;
                view.FocusedRowHandle = 0;
                UI.WhenShown<FRM_AddressAdd>(d => { d.Add1.Text = "Home Farm East"; d.DialogResult = DialogResult.OK; });
                PanelClick(f, "windowsUIButtonPanel2", 1);
                view = UI.Field<GridView>(f, "gridView2");
                amended = ((DataTable)UI.Field<DevExpress.XtraGrid.GridControl>(f, "gridControl2").DataSource).Select("ID = 1")[0]["Address_Line1"].ToString();
                view.FocusedRowHandle = 1;
                next = UI.Field<SimpleButton>(f, "simpleButton8").Enabled;
            }));
            Assert.True(added >= 3);
            Assert.Equal("Home Farm East", amended);
            Assert.True(next);
        }
    }
}
