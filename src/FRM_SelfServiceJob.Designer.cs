using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using DevExpress.XtraTab;
using static RalvaLio.DesignerParts;

namespace RalvaLio
{
    public partial class FRM_SelfServiceJob
    {
        //====================================================================================
        // The wizard's six pages: machine search, registration, site address, open calls,
        // time slot and contact/submit; the local tables on EJob.db.
        //====================================================================================
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DS_Job = new DS_Job();
            DbConnection = new System.Data.OleDb.OleDbConnection("Data Source=|DataDirectory|\\EJob.db");
            DA_EventType = Table(DbConnection, "EventType", "ID,Description", null);
            DA_StockList = Table(DbConnection, "Stock", "ID,Description", null);
            DA_TaskList = Table(DbConnection, "Task", "ID,Description", null);
            DA_Status = Table(DbConnection, "SYSTEM_Job_Status", "Status,Description", null);
            DA_Jobs = Table(DbConnection, "SS_Job", "Request_ID,Job_ID,Status,Equipment_ID,Customer,Location,Contact,Email,Reference,Start,End,LastChange,Dirty", "Request_ID");
            SS_Job = Table(DbConnection, "SS_Job", "Request_ID,Job_ID,Status,Equipment_ID,Customer,Location,Contact,Email,Reference,Start,End,LastChange,Dirty", "Request_ID");
            DA_FollowUp = Table(DbConnection, "FollowUp", "Request_ID,Job_ID,Status,Equipment_ID,Event_Type,Subject,Active_Date,LastChange,Dirty", "Request_ID");
            DA_Task = Table(DbConnection, "FollowUp_Task", "Request_ID,Task_ID,Status,LastChange,Dirty", "Request_ID,Task_ID", "Request_ID");
            DA_Stock = Table(DbConnection, "FollowUp_Task_Stock", "Request_ID,Task_ID,Stock_ID,Quantity,Quantity_Used", "Request_ID,Task_ID,Stock_ID", "Request_ID");
            SS_Job_Event_Request = Table(DbConnection, "SS_Job_Event_Request", "Job_Request_ID,Event_Request_ID", "Job_Request_ID,Event_Request_ID");
            SS_Job_Event = Table(DbConnection, "SS_Job_Event", "Job_Request_ID,Event_ID", "Job_Request_ID,Event_ID");

            xtraTabControl1 = new XtraTabControl { Dock = DockStyle.Fill };
            xtraTabPage1 = new XtraTabPage { Text = "Machine" };
            xtraTabPage2 = new XtraTabPage { Text = "Registration" };
            xtraTabPage3 = new XtraTabPage { Text = "Site Address" };
            xtraTabPage6 = new XtraTabPage { Text = "Open Calls / Notices" };
            xtraTabPage8 = new XtraTabPage { Text = "Time Slot" };
            xtraTabPage9 = new XtraTabPage { Text = "Contact" };
            xtraTabControl1.TabPages.AddRange(xtraTabPage1, xtraTabPage2, xtraTabPage3, xtraTabPage6, xtraTabPage8, xtraTabPage9);
            xtraTabControl1.SelectedPageChanged += xtraTabControl1_SelectedPageChanged;

            // Page 0: the machine search.
            SerialSearch = new TextEdit { Dock = DockStyle.Fill };
            SerialSearch.KeyPress += SerialSearch_KeyPress;
            simpleButton2 = new SimpleButton { Text = "Search", Dock = DockStyle.Right };
            simpleButton2.Click += simpleButton2_Click;
            labelControl1 = new LabelControl { Text = "Serial Number", Dock = DockStyle.Left, Width = 100 };
            groupBox1 = new GroupBox { Dock = DockStyle.Top, Height = 48, Text = "Find the machine" };
            repositoryItemHyperLinkEdit1 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit1.OpenLink += repositoryItemHyperLinkEdit1_OpenLink;
            gridControl1 = Grid(out gridView1, new GridColumn { FieldName = "ID", Caption = "Serial", ColumnEdit = repositoryItemHyperLinkEdit1 },
                new GridColumn { FieldName = "Model" }, new GridColumn { FieldName = "Build_Date", Caption = "Build Date" }, new GridColumn { FieldName = "Name", Caption = "Owner" });
            gridView1.FocusedRowChanged += gridView1_FocusedRowChanged;
            simpleButton1 = Button("Next", false, simpleButton1_Click);
            simpleButton3 = Button("Cancel", true, simpleButton3_Click);
            Page(xtraTabPage1, "Find the machine by its serial number", gridControl1, panelControl2 = new PanelControl(), simpleButton1, simpleButton3);
            groupBox1.Controls.AddRange(new Control[] { SerialSearch, labelControl1, simpleButton2 });
            xtraTabPage1.Controls.Add(groupBox1);

            // Page 1: the owner's registration.
            RName = new TextEdit { Dock = DockStyle.Top };
            RAddress = new MemoEdit { Dock = DockStyle.Fill };
            simpleButton4 = Button("Correct", true, simpleButton4_Click);
            simpleButton6 = Button("Incorrect", true, simpleButton6_Click);
            Page(xtraTabPage2, "Is this the machine's registered owner?", RAddress, panelControl1 = new PanelControl(), simpleButton4, simpleButton6);
            xtraTabPage2.Controls.Add(RName);

            // Page 2: the owner's site addresses.
            gridControl2 = Grid(out gridView2);
            gridView2.FocusedRowChanged += gridView2_FocusedRowChanged;
            windowsUIButtonPanel2 = ButtonPanel(windowsUIButtonPanel2_ButtonClick, "Add Address", "Amend Address");
            simpleButton7 = Button("Back", true, simpleButton7_Click);
            simpleButton8 = Button("Next", false, simpleButton8_Click);
            Page(xtraTabPage3, "Choose the site address of the visit", gridControl2, panelControl3 = new PanelControl(), simpleButton7, simpleButton8);
            xtraTabPage3.Controls.Add(windowsUIButtonPanel2);

            // Page 3: the machine's open calls and notices, ticked in Process.
            repositoryItemHyperLinkEdit3 = new RepositoryItemHyperLinkEdit();
            repositoryItemHyperLinkEdit3.OpenLink += repositoryItemHyperLinkEdit3_OpenLink;
            repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            gridControl3 = Grid(out gridView3, new GridColumn { FieldName = "Process", ColumnEdit = repositoryItemCheckEdit1 },
                new GridColumn { FieldName = "ID", ColumnEdit = repositoryItemHyperLinkEdit3 }, new GridColumn { FieldName = "Reference" },
                new GridColumn { FieldName = "Creation_Date", Caption = "Created" }, new GridColumn { FieldName = "Subject" }, new GridColumn { FieldName = "Type" });
            windowsUIButtonPanel3 = ButtonPanel(windowsUIButtonPanel3_ButtonClick, "Report Event");
            simpleButton16 = Button("Back", true, simpleButton16_Click);
            simpleButton17 = Button("Next", true, simpleButton17_Click);
            Page(xtraTabPage6, "Tick the open calls and notices to deal with", gridControl3, panelControl6 = new PanelControl(), simpleButton16, simpleButton17);
            xtraTabPage6.Controls.Add(windowsUIButtonPanel3);

            // Page 4: the time slot.
            schedulerStorage1 = new SchedulerStorage();
            schedulerControl1 = new SchedulerControl { Dock = DockStyle.Fill, Storage = schedulerStorage1 };
            schedulerControl1.SelectionChanged += schedulerControl1_SelectionChanged;
            schedulerControl1.EditAppointmentFormShowing += schedulerControl1_EditAppointmentFormShowing_1;
            windowsUIButtonPanel1 = ButtonPanel(windowsUIButtonPanel1_ButtonClick, "View", "Day", "Month", "Week", "Work Week");
            simpleButton19 = Button("Back", true, simpleButton19_Click);
            simpleButton20 = Button("Next", false, simpleButton20_Click);
            Page(xtraTabPage8, "Choose the time slot of the visit", schedulerControl1, panelControl7 = new PanelControl(), simpleButton19, simpleButton20);
            xtraTabPage8.Controls.Add(windowsUIButtonPanel1);

            // Page 5: the contact and the submit.
            CName = new TextEdit();
            CName.Validating += CName_Validating;
            CEmail = new TextEdit();
            PONumber = new TextEdit();
            tableLayoutPanel4 = new TableLayoutPanel { Dock = DockStyle.Top, Height = 90, ColumnCount = 2 };
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            CName.Dock = CEmail.Dock = PONumber.Dock = DockStyle.Fill;
            tableLayoutPanel4.Controls.AddRange(new Control[] { label4 = new Label { Text = "Contact Name" }, CName, label3 = new Label { Text = "E-mail" }, CEmail, label5 = new Label { Text = "Order Number" }, PONumber });
            memoEdit1 = new MemoEdit { Dock = DockStyle.Fill, Text = "Submit the job request when the details are complete." };
            progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel { Dock = DockStyle.Top, Visible = false };
            labelControl12 = new LabelControl { Dock = DockStyle.Top, Height = 40, Visible = false };
            simpleButton28 = new SimpleButton { Text = "Submit", Dock = DockStyle.Top };
            simpleButton28.Click += simpleButton28_Click;
            simpleButton22 = Button("Back", true, simpleButton22_Click);
            simpleButton23 = Button("Finish", false, simpleButton23_Click);
            simpleButton24 = Button("Cancel", true, simpleButton3_Click);
            Page(xtraTabPage9, "Contact details", memoEdit1, panelControl8 = new PanelControl(), simpleButton22, simpleButton23, simpleButton24);
            xtraTabPage9.Controls.AddRange(new Control[] { simpleButton28, labelControl12, progressPanel1, tableLayoutPanel4 });

            foreach (XtraTabPage page in xtraTabControl1.TabPages)
            {
                page.Controls.Add(new LabelControl { Text = (string)page.Tag, Dock = DockStyle.Top, Height = 28, Font = new Font(Control.DefaultFont.FontFamily, 11f) });
            }
            Controls.Add(xtraTabControl1);
            Text = "Self Service Job";
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
        }

        private static GridControl Grid(out GridView view, params GridColumn[] columns)
        {
            GridControl grid = new GridControl { Dock = DockStyle.Fill };
            view = new GridView();
            view.Columns.AddRange(columns);
            foreach (GridColumn column in columns)
            {
                column.Visible = true;
            }
            grid.MainView = view;
            return grid;
        }

        private static SimpleButton Button(string text, bool enabled, System.EventHandler click)
        {
            SimpleButton button = new SimpleButton { Text = text, Enabled = enabled, Dock = DockStyle.Right, Width = 90 };
            button.Click += click;
            return button;
        }

        private static WindowsUIButtonPanel ButtonPanel(ButtonEventHandler click, params string[] captions)
        {
            WindowsUIButtonPanel panel = new WindowsUIButtonPanel { Dock = DockStyle.Top, Height = 40 };
            foreach (string caption in captions)
            {
                panel.Buttons.Add(new WindowsUIButton(caption, ButtonStyle.PushButton));
            }
            panel.ButtonClick += click;
            return panel;
        }

        // The page's caption (shown above its other controls, added last), filling control, and button bar at the bottom (buttons right to left).
        private static void Page(XtraTabPage page, string caption, Control fill, PanelControl bar, params SimpleButton[] buttons)
        {
            page.Tag = caption;
            bar.Dock = DockStyle.Bottom;
            bar.Height = 36;
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                bar.Controls.Add(buttons[i]);
            }
            page.Controls.Add(fill);
            page.Controls.Add(bar);
        }
    }
}
