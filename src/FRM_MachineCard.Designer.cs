using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    public partial class FRM_MachineCard
    {
        private WindowsUIButtonPanel windowsUIButtonPanel1;

        //====================================================================================
        // The card: details and configuration, open and closed events, past jobs; the
        // history tables on EJob.db (EPDI.db in the EPDI app).
        //====================================================================================
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_History = new DS_History();
            DbConnection = new System.Data.OleDb.OleDbConnection("Data Source=|DataDirectory|\\EJob.db");
            DA_EventType = Table(DbConnection, "EventType", "ID,Description", null);
            DA_Event_Status = Table(DbConnection, "Event_Status", "Status,Description", null);
            DA_Job_Status = Table(DbConnection, "Job_Status", "Status,Description", null);
            DA_History_Event = Table(DbConnection, "History_Event", "ID,Equipment_ID,Type,Status,Reference,Subject,Creation_Date,Completion_Date,notes,Dirty", "ID", "Equipment_ID");
            DA_History_Event_Task = Table(DbConnection, "History_Event_Task", "ID,Task_ID,Description,Status,Dirty", "ID,Task_ID");
            DA_History_Event_Task_Stock = Table(DbConnection, "History_Event_Task_Stock", "ID,Task_ID,Stock_ID,Quantity,Dirty", "ID,Task_ID,Stock_ID");
            DA_History_Event_Task_Document = Table(DbConnection, "History_Event_Task_Document", "ID,Task_ID,Document_ID,Dirty", "ID,Task_ID,Document_ID");
            DA_History_Job = Table(DbConnection, "History_Job", "ID,Equipment_ID,Status,Reference,Customer,Contact,Location,Start,End,Dirty", "ID", "Equipment_ID");
            DA_History_Job_Event = Table(DbConnection, "History_Job_Event", "Job_ID,Event_ID,Dirty", "Job_ID,Event_ID");
            DA_History_Job_Document = Table(DbConnection, "History_Job_Document", "Job_ID,Document_ID,Dirty", "Job_ID,Document_ID");
            DA_History_Document = Table(DbConnection, "History_Document", "ID,Description,Dirty", "ID");
            DA_History_Document_Attribute = Table(DbConnection, "History_Document_Attribute", "Document_ID,Attribute_ID,Value,Dirty", "Document_ID,Attribute_ID");
            DA_History_Document_Attribute_Images = Table(DbConnection, "History_Document_Attribute_Images", "Document_ID,Attribute_ID,Image_ID,FileName,Dirty", "Document_ID,Attribute_ID,Image_ID");

            xtraTabControl1 = new XtraTabControl { Dock = DockStyle.Fill };
            xtraTabPage1 = new XtraTabPage { Text = "Machine" };
            xtraTabPage2 = new XtraTabPage { Text = "Open Events" };
            xtraTabPage3 = new XtraTabPage { Text = "Closed Events" };
            xtraTabPage4 = new XtraTabPage { Text = "Jobs" };
            xtraTabControl1.TabPages.AddRange(xtraTabPage1, xtraTabPage2, xtraTabPage3, xtraTabPage4);

            // The machine: serial, model, build date (filled by the caller) and its configuration.
            SerialNumber = new TextEdit();
            Model = new TextEdit();
            BuildDate = new TextEdit();
            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Top, Height = 90, ColumnCount = 2 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            SerialNumber.Dock = Model.Dock = BuildDate.Dock = DockStyle.Fill;
            tableLayoutPanel1.Controls.AddRange(new Control[] { labelControl1 = new LabelControl { Text = "Serial Number" }, SerialNumber,
                labelControl2 = new LabelControl { Text = "Model" }, Model, labelControl3 = new LabelControl { Text = "Build Date" }, BuildDate });
            gridControl2 = Grid(out gridView2);
            xtraTabPage1.Controls.Add(gridControl2);
            xtraTabPage1.Controls.Add(tableLayoutPanel1);

            // Events (open: Status 0, closed: above) and jobs; the ID links open the issue or the job.
            repositoryItemHyperLinkEdit2 = Link(repositoryItemHyperLinkEdit7_OpenLink);
            repositoryItemHyperLinkEdit7 = Link(repositoryItemHyperLinkEdit7_OpenLink);
            repositoryItemHyperLinkEdit5 = Link(repositoryItemHyperLinkEdit5_OpenLink);
            gridControl1 = Grid(out gridView3, "History_Event", new GridColumn { FieldName = "ID", ColumnEdit = repositoryItemHyperLinkEdit2 },
                new GridColumn { FieldName = "Reference" }, new GridColumn { FieldName = "Subject" }, new GridColumn { FieldName = "Creation_Date", Caption = "Created" }, new GridColumn { FieldName = "Status" });
            gridControl6 = Grid(out gridView8, "History_Event", new GridColumn { FieldName = "ID", ColumnEdit = repositoryItemHyperLinkEdit7 },
                new GridColumn { FieldName = "Reference" }, new GridColumn { FieldName = "Subject" }, new GridColumn { FieldName = "Completion_Date", Caption = "Completed" }, new GridColumn { FieldName = "Status" });
            gridControl5 = Grid(out gridView6, "History_Job", new GridColumn { FieldName = "ID", ColumnEdit = repositoryItemHyperLinkEdit5 },
                new GridColumn { FieldName = "Reference" }, new GridColumn { FieldName = "Customer" }, new GridColumn { FieldName = "Contact" },
                new GridColumn { FieldName = "Start" }, new GridColumn { FieldName = "End" }, new GridColumn { FieldName = "Status" });
            xtraTabPage2.Controls.Add(gridControl1);
            xtraTabPage3.Controls.Add(gridControl6);
            xtraTabPage4.Controls.Add(gridControl5);

            windowsUIButtonPanel1 = new WindowsUIButtonPanel { Dock = DockStyle.Bottom, Height = 40 };
            windowsUIButtonPanel1.Buttons.Add(new WindowsUIButton("Close", ButtonStyle.PushButton));
            windowsUIButtonPanel1.ButtonClick += windowsUIButtonPanel1_ButtonClick;

            Controls.Add(xtraTabControl1);
            Controls.Add(windowsUIButtonPanel1);
            Text = "Machine Card";
            ClientSize = new Size(800, 560);
            StartPosition = FormStartPosition.CenterParent;
        }

        private GridControl Grid(out GridView view, string table = null, params GridColumn[] columns)
        {
            GridControl grid = new GridControl { Dock = DockStyle.Fill };
            view = new GridView();
            view.Columns.AddRange(columns);
            foreach (GridColumn column in columns)
            {
                column.Visible = true;
            }
            grid.MainView = view;
            if (table != null)
            {
                grid.DataSource = DS_History;
                grid.DataMember = table;
            }
            return grid;
        }

        private static RepositoryItemHyperLinkEdit Link(DevExpress.XtraEditors.Controls.OpenLinkEventHandler open)
        {
            RepositoryItemHyperLinkEdit link = new RepositoryItemHyperLinkEdit();
            link.OpenLink += open;
            return link;
        }
    }
}
