/*
 * Lists the apps the server returns for the current Windows user as tiles. A click on one prepares
 * that app: it creates the app's folders under the user's local application data and records them
 * as AppDomain data. It passes the database path to LocalDatabase.Create, then rebuilds
 * tileContainer1 with a tile per profile entry and a Recent tile per open event in the local
 * database. Each tile is paired with a Document whose ControlTypeName names a type in this
 * assembly; QueryControl creates it and DocumentActivated hands the module the tile's ID. The
 * |DataDirectory| connection strings and the AppID read by FRM_SelfServiceEvent depend on the
 * entries OpenApp sets.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using RalvaLio.AppServices;

namespace RalvaLio
{
    //====================================================================================
    // FRM_Main: the main window. Lists the user's apps, opens one (its folders, local
    // database, profile tiles and Recent tiles) and hosts the modules its tiles open.
    //====================================================================================
    public partial class FRM_Main : XtraForm
    {
        /// <summary>
        /// OpenApp compares this against the upper-cased app ID, so it must stay upper case for the
        /// match to succeed.
        /// </summary>
        public const string EPDI_AppID = "692EC198-4E68-4167-AB9B-AC42DF964BF0";

        public FRM_Main()
        {
            InitializeComponent();
        }

        private static string UserName
        {
            get { return string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName); }
        }

        //====================================================================================
        // The app list
        //====================================================================================
        private void FRM_Main_Load(object sender, EventArgs e)
        {
            AppsClient client = new AppsClient();
            try
            {
                DataSet apps = client.GetApps(UserName, "en");
                foreach (DataRow app in apps.Tables["Apps"].Rows)
                {
                    Tile tile = new Tile();
                    tile.Name = app["ID"].ToString();
                    // The whole row is kept on the tile so TileClick can read its ID and Name.
                    tile.Tag = app;
                    tile.Elements.Add(new TileItemElement { Text = app["Caption"].ToString() });
                    tile.Properties.ItemSize = TileItemSize.Medium;
                    appsContainer.Items.Add(tile);
                    windowsUIView1.Tiles.Add(tile);
                }
                client.Close();
            }
            catch (Exception ex)
            {
                // On any failure the client is aborted rather than closed, the tiles added so far
                // stay, and the apps container is still activated below.
                client.Abort();
                MessageBox.Show(string.Format("Unable to reach the server\r\nError: {0}", ex.Message), "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            windowsUIView1.ActivateContainer(appsContainer);
        }

        private void windowsUIView1_TileClick(object sender, TileClickEventArgs e)
        {
            // Only app tiles hold a DataRow; profile and Recent tiles hold an ID string or null,
            // so the cast yields null and the click is ignored here.
            DataRow app = e.Tile.Tag as DataRow;
            if (app != null)
            {
                OpenApp(app["ID"].ToString(), app["Name"].ToString());
            }
        }

        //====================================================================================
        // Opening an app: AppDomain data, local database, profile tiles and Recent tiles
        //====================================================================================
        public void OpenApp(string appID, string caption)
        {
            // Upper-casing makes the match ignore the case of the ID; the result chooses EPDI.db
            // over EJob.db and the Recent tiles' module type.
            bool isEPDI = appID.ToUpper() == EPDI_AppID;
            string appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DordaRio", "RalvaLio", appID);
            SetFolder("AppPath", appPath);
            SetFolder("ImageDirectory", Path.Combine(appPath, "Images"));
            SetFolder("TempDirectory", Path.Combine(appPath, "Temp"));
            // ADO.NET expands |DataDirectory| in connection strings from this AppDomain entry, so
            // every connection opened afterwards reaches this app's Data folder.
            SetFolder("DataDirectory", Path.Combine(appPath, "Data"));
            AppDomain.CurrentDomain.SetData("ReportDirectory", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports"));
            AppDomain.CurrentDomain.SetData("AppID", appID);
            LocalDatabase.Create(Path.Combine(appPath, "Data", isEPDI ? "EPDI.db" : "EJob.db"));

            // EndUpdate runs after both try blocks, so a failure in either still ends the batched
            // update.
            windowsUIView1.BeginUpdate();
            // The tiles are copied to an array first, their tiles and documents are taken out of
            // the view, and only then is the container cleared.
            foreach (Tile old in tileContainer1.Items.ToArray())
            {
                windowsUIView1.Tiles.Remove(old);
                windowsUIView1.Documents.Remove(old.Document);
            }
            tileContainer1.Items.Clear();
            tileContainer1.Caption = caption;
            AppsClient client = new AppsClient();
            try
            {
                foreach (DataRow row in client.GetAppProfile(UserName, "en", appID).Tables["Profile"].Rows)
                {
                    // Profile entries have no ID, so AddTile names these tiles by their caption.
                    AddTile(row["Caption"].ToString(), row["ControlTypeName"].ToString(), null, "Apps");
                }
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                MessageBox.Show(string.Format("Unable to read the app's profile\r\nError: {0}", ex.Message), "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Must name the same file handed to LocalDatabase.Create above.
            OleDbConnection connection = new OleDbConnection(string.Format("Data Source=|DataDirectory|\\{0}", isEPDI ? "EPDI.db" : "EJob.db"));
            try
            {
                OleDbDataAdapter events = new OleDbDataAdapter(new OleDbCommand("SELECT ID, Subject FROM Event WHERE Status < ?", connection));
                // Only events whose Status is below 8900 become Recent tiles.
                events.SelectCommand.Parameters.Add(new OleDbParameter("Status", OleDbType.Integer) { Value = 8900 });
                DataTable open = new DataTable();
                events.Fill(open);
                foreach (DataRow row in open.Rows)
                {
                    AddTile(row["Subject"].ToString(), isEPDI ? "RalvaLio.EventViewer" : "RalvaLio.EventGeneric", row["ID"].ToString(), "Recent");
                }
            }
            catch (Exception ex)
            {
                // The profile tiles already added remain, and the container is still shown below.
                MessageBox.Show(string.Format("Unable to read the local database\r\nError: {0}", ex.Message), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            windowsUIView1.EndUpdate();
            windowsUIView1.ActivateContainer(tileContainer1);
        }

        private static void SetFolder(string name, string path)
        {
            // CreateDirectory also creates missing parents and does nothing for an existing
            // folder, so opening an app again reuses its folders.
            Directory.CreateDirectory(path);
            AppDomain.CurrentDomain.SetData(name, path);
        }

        //====================================================================================
        // A tile and its document, built as the modules' CreateTile builds them
        //====================================================================================
        private void AddTile(string caption, string controlTypeName, string id, string group)
        {
            Tile tile = new Tile();
            Document doc = new Document();
            // For example a profile entry "Jobs" gets Name "Jobs" and Tag null, while an event
            // with ID 42 gets Name "42" and Tag "42"; the document's ControlName copies it.
            tile.Name = id ?? caption;
            doc.ControlName = tile.Name;
            doc.ControlTypeName = controlTypeName;
            doc.Caption = caption;
            // DocumentActivated passes this Tag to the module's ShowModule.
            doc.Tag = id;
            tile.Tag = id;
            tile.Group = group;
            tile.Properties.ItemSize = TileItemSize.Medium;
            tile.Properties.FrameAnimationInterval = 5100;
            tile.Properties.BackgroundImageAlignment = TileItemContentAlignment.MiddleLeft;
            tile.Properties.BackgroundImageScaleMode = TileItemImageScaleMode.Squeeze;
            tile.Elements.Add(new TileItemElement { Text = caption });
            tile.Document = doc;
            tileContainer1.Items.Add(tile);
            windowsUIView1.Tiles.Add(tile);
            windowsUIView1.Documents.Add(doc);
        }

        //====================================================================================
        // Module hosting: a document's control is created from its ControlTypeName
        //====================================================================================
        private void windowsUIView1_QueryControl(object sender, QueryControlEventArgs e)
        {
            // The name is looked up as a full type name in this assembly only; when none is found,
            // e.Control stays unset after the message.
            Type type = typeof(FRM_Main).Assembly.GetType(((Document)e.Document).ControlTypeName);
            if (type == null)
            {
                MessageBox.Show(string.Format("{0} is not available", e.Document.Caption), "Open", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Form types are shown modally and disposed here instead of being hosted, again
            // leaving e.Control unset.
            if (typeof(Form).IsAssignableFrom(type))
            {
                using (Form form = (Form)Activator.CreateInstance(type))
                {
                    form.ShowDialog(this);
                }
                return;
            }
            // Any other type must derive from BaseModule; it gets the view through M_Viewer before
            // being hosted.
            BaseModule module = (BaseModule)Activator.CreateInstance(type);
            module.M_Viewer = windowsUIView1;
            e.Control = module;
        }

        /// <summary>
        /// Hands the module the event ID of a Recent tile, or null for a profile tile.
        /// </summary>
        private void windowsUIView1_DocumentActivated(object sender, DocumentEventArgs e)
        {
            ((BaseModule)e.Document.Control).ShowModule(e.Document.Tag);
        }
    }
}
