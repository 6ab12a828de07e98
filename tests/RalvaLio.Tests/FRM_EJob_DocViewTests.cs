using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;
using Xunit;
using static RalvaLio.Tests.EventGenericTests;

namespace RalvaLio.Tests
{
    //====================================================================================
    // FRM_EJob_DocView: one document filled in and booked from EventGeneric's document list.
    //====================================================================================
    [Collection("Server")]
    public class FRM_EJob_DocViewTests
    {
        public FRM_EJob_DocViewTests(ServerFixture server)
        {
        }

        [Fact]
        public void CloseWithoutBookingThenBookFromTheDocumentList()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    EventGeneric eg = Open(main);
                    RepositoryItem link = UI.Field<RepositoryItem>(eg, "repositoryItemHyperLinkEdit10");
                    int rows = -1;
                    UI.WhenShown<FRM_EJob_DocView>(f => { rows = UI.Field<GridView>(f, "gridView3").RowCount; UI.Field<SimpleButton>(f, "simpleButton3").PerformClick(); });
                    Link(link, "D901");
                    Assert.Equal(18, rows);
                    Assert.Equal(1L, Db("SELECT Status FROM Document WHERE ID = 'D901'"));
                    // A required value left empty is refused; filled, the document is booked.
                    bool refused = false;
                    object before = null;
                    string error = null;
                    UI.WhenShown<FRM_EJob_DocView>(f =>
                    {
                        GridView v = UI.Field<GridView>(f, "gridView3");
                        UI.Field<SimpleButton>(f, "simpleButton1").PerformClick();
                        refused = f.Visible && f.DialogResult == DialogResult.None;
                        before = Db("SELECT Status FROM Document WHERE ID = 'D901'");
                        error = typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetField("errors", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(v) is System.Collections.IDictionary d && d.Count > 0 ? d.Values.Cast<object>().First().ToString() : null;
                        v.GetDataRow(HandleOf(v, "ID", 1))["Value"] = "12";
                        UI.Field<SimpleButton>(f, "simpleButton1").PerformClick();
                    });
                    Link(link, "D901");
                    Assert.True(refused);
                    Assert.Equal(1L, before);
                    Assert.Equal("A value is required in this field", error);
                    // As the code rolls up: every task without an open document, and then the event, go to 8900.
                    Assert.Equal("8900|8900|8900|12", $"{Db("SELECT Status FROM Document WHERE ID = 'D901'")}|{Db("SELECT Status FROM Event_Task WHERE ID = 9011")}|{Db("SELECT Status FROM Event WHERE ID = 901")}|{Db("SELECT Value FROM Document_Attribute WHERE Document_ID = 'D901' AND ID = 1")}");
                    GridView tasks = UI.Field<GridView>(eg, "gridView1");
                    Assert.Equal("8900", tasks.GetRowCellValue(HandleOf(tasks, "ID", 9011), "Status").ToString());
                }
            });
        }
    }
}
