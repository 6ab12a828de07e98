using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using RalvaLio.Forms;
using RalvaLio.PCImage.Forms;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // MachineReceipt: the EPDI receipt wizard, from the app's "Machine Receipt" tile.
    //====================================================================================
    [Collection("Server")]
    public class MachineReceiptTests
    {
        private readonly ServerFixture m_Server;

        public MachineReceiptTests(ServerFixture server)
        {
            m_Server = server;
        }

        private static MachineReceipt Open(FRM_Main main)
        {
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.ClickTile(main, "Machine Receipt");
            UI.Pump();
            return UI.All(main).OfType<MachineReceipt>().Single();
        }

        private static T F<T>(MachineReceipt mr, string name)
        {
            return UI.Field<T>(mr, name);
        }

        private static void Click(MachineReceipt mr, string button)
        {
            F<SimpleButton>(mr, button).PerformClick();
            UI.Pump(100);
        }

        // Receipt type (first in the list), then the serial search through Enter.
        private static GridView Search(MachineReceipt mr, string serial)
        {
            F<ImageListBoxControl>(mr, "ReceiptType").SelectedValue = "NEW";
            Click(mr, "simpleButton1");
            TextEdit box = F<TextEdit>(mr, "SerialSearch");
            box.Text = serial;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            UI.Pump(100);
            return F<GridView>(mr, "gridView2");
        }

        private static MachineReceipt Generate(FRM_Main main, string serial)
        {
            MachineReceipt mr = Open(main);
            GridView machines = Search(mr, serial);
            machines.FocusedRowHandle = 0;
            Click(mr, "simpleButton3");
            return mr;
        }

        private static object Scalar(string sql)
        {
            using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EPDI.db")))
            {
                c.Open();
                return new Mono.Data.Sqlite.SqliteCommand(sql, c).ExecuteScalar();
            }
        }

        private static void Photo(MachineReceipt mr, string button, string comment)
        {
            UI.WhenShown<FRM_Picture>(f => { f.textComment.Text = comment; f.buttonOK.PerformClick(); });
            Click(mr, button);
        }

        // A mouse click on a checklist cell (on the button with the caption, if given), as the grid gets it.
        private static void ClickCell(GridView view, int row, string field, string caption = null)
        {
            Control surface = (Control)typeof(DevExpress.XtraGrid.Views.Base.BaseView).GetProperty("Surface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            surface.Refresh();
            object cell = ((IEnumerable)UI.Field<object>(view, "Painted")).Cast<object>().First(c => (int)Prop(c, "Row") == row && ((DevExpress.XtraGrid.Columns.GridColumn)Prop(c, "Column")).FieldName == field);
            Rectangle r = (Rectangle)Prop(cell, "Bounds");
            if (caption != null)
            {
                IEnumerable buttons = (IEnumerable)Prop(Prop(cell, "Info"), "Buttons");
                r = buttons.Cast<object>().Select(b => (Rectangle)Prop(b, "Key")).First(k => buttons.Cast<object>().Any(b => (Rectangle)Prop(b, "Key") == k && ((DevExpress.XtraEditors.Controls.EditorButton)Prop(b, "Value")).Caption == caption));
            }
            Point p = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
            view.GetType().GetMethod("SurfaceMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            UI.Pump(100);
        }

        private static object Prop(object o, string name)
        {
            return o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void SearchListsMatchingMachinesAndNoneForAnUnknownSerial()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Open(main);
                    Assert.Equal(0, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    GridView machines = Search(mr, "MR-10");
                    Assert.Equal(1, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    Assert.Equal(new[] { "MR-1001", "MR-1002" }, Enumerable.Range(0, machines.RowCount).Select(i => machines.GetRowCellValue(i, "ID").ToString()));

                    F<TextEdit>(mr, "SerialSearch").Text = "XX-9";
                    Click(mr, "simpleButton2");
                    Assert.Equal(0, machines.RowCount);
                }
            });
        }

        [Fact]
        public void GenerateMovesOnAndSavesTheReceiptEvent()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-2001");
                    Assert.Equal(2, F<XtraTabControl>(mr, "xtraTabControl1").SelectedTabPageIndex);
                    DS_Receipt ds = F<DS_Receipt>(mr, "DS_Receipt");
                    long id = ds.Event[0].ID;
                    Assert.Equal("MR-2001", Scalar("SELECT Equipment_ID FROM Event WHERE ID = " + id));
                    Assert.Equal(1000L, Scalar("SELECT Status FROM Event WHERE ID = " + id));
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Event_Task WHERE Event_ID = " + id));
                    Assert.Equal(9L, Scalar("SELECT COUNT(*) FROM Event_Task_Document_Attribute WHERE Event_ID = " + id));
                    Assert.Equal("Mini excavator EX-35", Scalar("SELECT Description FROM Equipment WHERE ID = 'MR-2001'"));
                    Assert.Equal(3, F<WindowsUIButtonPanel>(mr, "windowsUIButtonPanel1").Buttons.Count);
                }
            });
        }

        [Fact]
        public void SixSidesTurnGreenShowNextAndARetakeKeepsItsRow()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1002");
                    string[] sides = { "Left", "Right", "Front", "Rear", "SerialPlate", "Overview" };
                    foreach (string side in sides)
                    {
                        Assert.False(F<SimpleButton>(mr, "Btn_Next3").Visible);
                        Photo(mr, side, side + " ok");
                        Assert.Equal(Color.Lime, F<SimpleButton>(mr, side).Appearance.BackColor);
                    }
                    Assert.True(F<SimpleButton>(mr, "Btn_Next3").Visible);
                    Assert.False(F<SimpleButton>(mr, "Skip").Visible);
                    Assert.Equal(6L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1002'"));

                    // Retake: the Left photo's comment changes, no new row.
                    Photo(mr, "Left", "scratch on the left door");
                    string left = (string)F<SimpleButton>(mr, "Left").Tag;
                    Assert.Equal("scratch on the left door", Scalar("SELECT Comments FROM Equipment_Image WHERE ID = '" + left + "'"));
                    Assert.Equal(6L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1002'"));
                }
            });
        }

        [Fact]
        public void OtherPhotosGalleryAddsEditsAndDeletes()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = StartTests.Start())
                {
                    MachineReceipt mr = Generate(main, "MR-1001");
                    string count = "SELECT COUNT(*) FROM Equipment_Image WHERE Equipment_ID = 'MR-1001' AND Tag = 'Other'";
                    long before = (long)Scalar(count);
                    UI.WhenShown<FRM_Gallery>(g => g.buttonNew.PerformClick());
                    Photo(mr, "OtherImages", "cab");
                    UI.WhenShown<FRM_Gallery>(g => g.buttonNew.PerformClick());
                    Photo(mr, "OtherImages", "bucket");
                    Assert.Equal(before + 2, Scalar(count));

                    // Edit the first, delete the second.
                    int shown = 0;
                    UI.WhenShown<FRM_Gallery>(g => { shown = g.EditChecks.Count; g.EditChecks[shown - 2].Checked = true; g.DeleteChecks[shown - 1].Checked = true; g.buttonClose.PerformClick(); });
                    Photo(mr, "OtherImages", "cab, cracked glass");
                    Assert.Equal(before + 2, shown);
                    Assert.Equal(before + 1, Scalar(count));
                    Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Comments = 'cab, cracked glass'"));
                    Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Equipment_Image WHERE Comments = 'bucket'"));
                }
            });
        }

        [Fact]
        public void ThePhotoPageShowsTheModelsSchematic()
        {
            UI.Run(() =>
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schematic");
                Directory.CreateDirectory(dir);
                using (Bitmap b = new Bitmap(64, 32))
                {
                    b.Save(Path.Combine(dir, "EX-35.png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                using (FRM_Main main = StartTests.Start())
                {
                    UI.ClickTile(main, "Machine Receipt and PDI");
                    UI.Sql("EPDI.db", "INSERT OR REPLACE INTO System_Model (Model, Description, Schematic) VALUES ('EX-35', 'Mini excavator', 'EX-35.png')");
                    UI.Field<WindowsUIView>(main, "windowsUIView1").ActivateContainer(UI.Field<WindowsUIView>(main, "windowsUIView1").ActiveContentContainer.Parent);
                    UI.Pump();
                    MachineReceipt mr = Generate(main, "MR-2001");
                    Image schematic = F<PictureEdit>(mr, "pictureEdit1").Image;
                    Assert.NotNull(schematic);
                    Assert.Equal(new Size(64, 32), schematic.Size);
                }
            });
        }
    }
}
