using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // EventViewer: an EPDI event opened from its Recent tile, its tasks, documents and checklist.
    //====================================================================================
    [Collection("Server")]
    public class EventViewerTests
    {
        // One event (501, equipment EQ1) with a task with two documents (601: D1, D2), a task
        // without documents (602), sections, an attribute of each DataType, lookups and parts.
        public const string Seed = @"
DELETE FROM Event WHERE ID = 501; DELETE FROM Event_Task; DELETE FROM Event_Task_Document; DELETE FROM Event_Task_Document_Section;
DELETE FROM Event_Task_Document_Attribute; DELETE FROM Event_Task_Document_Attribute_Image; DELETE FROM Event_Task_Stock; DELETE FROM Event_KB;
DELETE FROM Equipment; DELETE FROM Equipment_Image; DELETE FROM Equipment_Config; DELETE FROM Equipment_Job; DELETE FROM System_Model;
DELETE FROM SYSTEM_LookupSet; DELETE FROM SYSTEM_Task; DELETE FROM SYSTEM_Stock; DELETE FROM SYSTEM_Status; DELETE FROM SYSTEM_EventType;
INSERT INTO Event (ID, Subject, Status, Equipment_ID, Event_Type) VALUES (501, 'PDI 501', 1, 'EQ1', 1);
INSERT INTO Event_Task (ID, Event_ID, Task_ID, Description, Status) VALUES (601, 501, 1, 'Inspection', 1), (602, 501, 2, 'Wash', 1);
INSERT INTO Event_Task_Document (ID, Event_ID, Task_ID, Description, Status) VALUES ('D1', 501, 601, 'Checklist', 1), ('D2', 501, 601, 'Delivery', 1);
INSERT INTO Event_Task_Document_Section (Document_ID, Section_Name, Section_Index) VALUES ('D1', 'General', 1), ('D1', 'Checks', 2), ('D2', 'Sign off', 1);
INSERT INTO Event_Task_Document_Attribute (Document_ID, ID, Public_Description, Section_Name, Section_Index, DataType, Value, Required, ReadOnly, ImageEnabled, LookUpSet, KB_LINK, SOP_Text) VALUES
 ('D1', 1, 'Serial', 'General', 1, 1, NULL, 1, 0, 1, NULL, NULL, '<b>Read the plate</b>'),
 ('D1', 2, 'Manual', 'General', 1, 5, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 3, 'Notes', 'General', 1, 10, 'short', 0, 0, 0, NULL, NULL, NULL),
 ('D1', 4, 'Delivered', 'General', 1, 20, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 5, 'Fixed', 'General', 1, 1, 'Locked', 0, 1, 0, NULL, NULL, NULL),
 ('D1', 10, 'Hours', 'Checks', 2, 30, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 11, 'Lights', 'Checks', 2, 40, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 12, 'Horn', 'Checks', 2, 41, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 13, 'Tyres', 'Checks', 2, 50, NULL, 0, 0, 0, 'TYRE', NULL, NULL),
 ('D1', 14, 'Brakes', 'Checks', 2, 60, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 15, 'Paint', 'Checks', 2, 61, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D1', 16, 'Signature', 'Checks', 2, 999, NULL, 0, 0, 0, NULL, NULL, NULL),
 ('D2', 1, 'Handed over', 'Sign off', 1, 40, NULL, 0, 0, 0, NULL, NULL, NULL);
INSERT INTO Event_Task_Stock (ID, Event_ID, Task_ID, Stock_ID, Quantity, Quantity_Used) VALUES (701, 501, 601, 'OIL', 2, 0);
INSERT INTO Event_KB (Event_ID, Article_ID, Subject) VALUES (501, 1, 'Pre-delivery guide');
INSERT INTO Equipment (ID, Model, Description) VALUES ('EQ1', 'M1', 'Tractor');
INSERT INTO Equipment_Config (Equipment_ID, Name, Value) VALUES ('EQ1', 'Engine', 'Diesel');
INSERT INTO Equipment_Job (ID, Equipment_ID, Reference, Customer, Status) VALUES (801, 'EQ1', 'J801', 'Farm Ltd', 8900);
INSERT INTO System_Model (Model, Schematic) VALUES ('M1', 'M1.png');
INSERT INTO SYSTEM_LookupSet (LookupSet, Value, Description) VALUES ('TYRE', 'Good', 'Good'), ('TYRE', 'Worn', 'Worn'), ('COLOUR', 'Red', 'Red');
INSERT INTO SYSTEM_Task (ID, Description) VALUES (1, 'Inspection'), (2, 'Wash'), (3, 'Grease');
INSERT INTO SYSTEM_Stock (ID, Description) VALUES ('OIL', 'Engine oil');
INSERT INTO SYSTEM_Status (ID, Description) VALUES (1, 'New'), (1000, 'Started'), (1800, 'Paused'), (8900, 'Complete');
";

        // The program's start, the EPDI app with the seed, and the seeded event's Recent tile.
        public static EventViewer Open(out FRM_Main main, string extraSql = null)
        {
            main = StartTests.Start();
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.Sql("EPDI.db", Seed + (extraSql ?? string.Empty));
            WindowsUIView view = UI.Field<WindowsUIView>(main, "windowsUIView1");
            view.ActivateContainer(view.ActiveContentContainer.Parent);
            UI.Pump();
            UI.ClickTile(main, "Machine Receipt and PDI");
            UI.Pump();
            UI.ClickTile(main, "PDI 501");
            UI.Pump();
            return UI.All(main).OfType<EventViewer>().Single();
        }

        public static DS_Event Data(EventViewer ev) => UI.Field<DS_Event>(ev, "DS_Event");

        public static object Db(string sql)
        {
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EPDI.db")))
            {
                connection.Open();
                return new Mono.Data.Sqlite.SqliteCommand(sql, connection).ExecuteScalar();
            }
        }

        // Presses a caption button of a button editor as the grid's cell does (sender: an editor holding the cell's value).
        public static void Press(EventViewer ev, string handler, RepositoryItemButtonEdit item, object value, string caption)
        {
            ButtonEdit editor = new ButtonEdit { EditValue = value };
            UI.Call(ev, handler, editor, new ButtonPressedEventArgs(item.Buttons.First(b => b.Caption == caption)));
        }

        [Fact]
        public void OpeningAnEventShowsItsTasksAndTheClosedPicture()
        {
            UI.Run(() =>
            {
                FRM_Main main;
                EventViewer ev = Open(out main);
                using (main)
                {
                    GridView tasks = UI.Field<GridView>(ev, "gridView1");
                    Assert.Equal(2, tasks.RowCount);
                    Assert.Equal("Inspection", tasks.GetRowCellValue(0, "Description"));
                    Assert.Equal(0, UI.Field<SimpleButton>(ev, "simpleButton21").ImageIndex);
                    UI.Sql("EPDI.db", "UPDATE Event SET Status = 8900 WHERE ID = 501");
                    ev.ShowModule("501");
                    Assert.Equal(1, UI.Field<SimpleButton>(ev, "simpleButton21").ImageIndex);
                }
            });
        }
    }
}
