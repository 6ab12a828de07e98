/*
 * Opens the main window and walks the app tiles: the list at start, opening each app, the Recent
 * tile built from the local database, the server-down message and the repair tool. Start is shared
 * with SharedPiecesTests, which uses it to get a shown main window. Opening an app leaves its ID
 * and folders in the AppDomain data, which later checks and the other test classes read.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The start: the main window, the app list, opening an app and going back.
    //====================================================================================
    [Collection("Server")]
    public class StartTests
    {
        /// <summary>
        /// The collection's server fixture, kept so one test can stop and restart the server.
        /// </summary>
        private readonly ServerFixture m_Server;

        public StartTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Shows the main window and pumps messages so its tiles exist before the caller reads
        /// them. The caller owns and disposes the window.
        /// </summary>
        public static FRM_Main Start()
        {
            FRM_Main main = new FRM_Main();
            main.Show();
            UI.Pump();
            return main;
        }

        [Fact]
        public void StartShowsTheApps()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = Start())
                {
                    Assert.Equal("Main", main.Name);
                    Assert.Equal(new[] { "Machine Receipt and PDI", "Service Jobs" }, UI.TileCaptions(main).OrderBy(c => c));
                }
            });
        }

        [Fact]
        public void OpeningEachAppSetsItsFoldersDatabaseAndTiles()
        {
            UI.Run(() =>
            {
                using (FRM_Main main = Start())
                {
                    // The pump after the click lets the app finish opening before its folders and
                    // database are checked.
                    UI.ClickTile(main, "Machine Receipt and PDI");
                    UI.Pump();
                    Assert.Equal(FRM_Main.EPDI_AppID, AppDomain.CurrentDomain.GetData("AppID"));
                    string data = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
                    Assert.True(File.Exists(Path.Combine(data, "EPDI.db")));
                    Assert.True(Directory.Exists((string)AppDomain.CurrentDomain.GetData("ImageDirectory")));
                    Assert.True(Directory.Exists((string)AppDomain.CurrentDomain.GetData("TempDirectory")));
                    Assert.Contains("Machine Receipt", UI.TileCaptions(main));

                    // An open event in the local database gives a Recent tile when the app is opened again.
                    UI.Sql("EPDI.db", "INSERT INTO Event (ID, Subject, Status) VALUES (41, 'Receipt 41', 1000), (42, 'Closed 42', 8900)");
                    // The view is a private field, so it is reached by name.
                    WindowsUIView view = UI.Field<WindowsUIView>(main, "windowsUIView1");
                    // Activating the parent of the active container goes back to the app list, so
                    // the app can be opened again.
                    view.ActivateContainer(view.ActiveContentContainer.Parent);
                    UI.Pump();
                    UI.ClickTile(main, "Machine Receipt and PDI");
                    UI.Pump();
                    // Single throws if there is no Recent tile or more than one, so only event 41
                    // may produce one.
                    Tile recent = (view.Container.Components[3] as TileContainer).Items.Single(t => t.Group == "Recent");
                    Assert.Equal("41", recent.Document.Tag);
                    Assert.Equal("RalvaLio.EventViewer", recent.Document.ControlTypeName);

                    view.ActivateContainer(view.ActiveContentContainer.Parent);
                    UI.Pump();
                    UI.ClickTile(main, "Service Jobs");
                    UI.Pump();
                    // Any ID other than EPDI's passes, since the test has no fixed EJob ID.
                    Assert.NotEqual(FRM_Main.EPDI_AppID, AppDomain.CurrentDomain.GetData("AppID"));
                    Assert.True(File.Exists(Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "EJob.db")));
                    Assert.Equal(new[] { "Self Service Job" }, UI.TileCaptions(main));
                }
            });
        }

        [Fact]
        public void WithTheServerDownTheStartSaysSo()
        {
            UI.Run(() =>
            {
                // The server is stopped inside try, so finally restarts it even when an assert
                // fails and later tests still find it running.
                m_Server.Stop();
                try
                {
                    // The answer is set up before Start because the message box appears while the
                    // window is starting.
                    Func<string> message = UI.AnswerMessage(DialogResult.OK);
                    using (FRM_Main main = Start())
                    {
                        Assert.Contains("Unable to reach the server", message());
                        // With no server the window must come up with no app tiles.
                        Assert.Empty(UI.TileCaptions(main));
                    }
                }
                finally
                {
                    m_Server.Start();
                }
            });
        }

        [Fact]
        public void LaunchRepairStartsTheRecoveryTool()
        {
            UI.Run(() =>
            {
                // The repair is launched for EPDI, and the log below is expected to contain this
                // ID.
                AppDomain.CurrentDomain.SetData("AppID", FRM_Main.EPDI_AppID);
                string log = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DataRecovery.log");
                // Deleting any old log first keeps a stale file from satisfying the check.
                File.Delete(log);
                UI.AnswerMessage(DialogResult.OK);
                Utils.LaunchRepair();
                // The log may appear only after LaunchRepair returns, so it is polled at most 50
                // times before reading.
                for (int i = 0; i < 50 && !File.Exists(log); i++)
                {
                    UI.Pump(100);
                }
                // Doubled quotes are folded to single before matching, so the expected text is the
                // EPDI data folder path followed by the EPDI ID as a separate quoted argument.
                Assert.Contains(FRM_Main.EPDI_AppID + "\\Data\" \"" + FRM_Main.EPDI_AppID, File.ReadAllText(log).Replace("\"\"", "\""));
            });
        }
    }
}
