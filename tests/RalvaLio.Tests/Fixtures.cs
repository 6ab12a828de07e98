using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RalvaLio.Tests
{
    //====================================================================================
    // The data server stand-in, started once for the tests on the port the program's
    // configuration names, over a fresh store.
    //====================================================================================
    public class ServerFixture : IDisposable
    {
        private Process m_Server;
        // Kept across restarts, as a real server keeps its store (its event IDs go on).
        private readonly string m_Store = Path.Combine(Path.GetTempPath(), "ralvalio-tests-" + Guid.NewGuid().ToString("N"), "server.db");

        public ServerFixture()
        {
            Start();
        }

        public void Start()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "Server", "bin", "Debug", "net48");
            m_Server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" 8733 \"{1}\"", Path.Combine(dir, "DataServer.exe"), m_Store)) { UseShellExecute = false });
            // Waits for the port before the first call (Mono keeps refused HTTP connections' slots).
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new System.Net.Sockets.TcpClient("127.0.0.1", 8733).Close();
                    return;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new InvalidOperationException("The data server did not start");
        }

        public void Stop()
        {
            if (m_Server != null && !m_Server.HasExited)
            {
                m_Server.Kill();
                m_Server.WaitForExit();
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    //====================================================================================
    // UI helpers: reach a form's designer fields, and act on a dialog once it is shown.
    //====================================================================================
    public static class UI
    {
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> s_Work = new System.Collections.Concurrent.BlockingCollection<Action>();

        // Runs a test's body on the one UI thread (STA, no test-runner context flowing in) that
        // every window and service call of the tests lives on, as in the program's main thread.
        public static void Run(Action body)
        {
            lock (s_Work)
            {
                if (s_Thread == null)
                {
                    using (ExecutionContext.SuppressFlow())
                    {
                        s_Thread = new Thread(() =>
                        {
                            // As Program.Main sets it.
                            WindowsFormsSynchronizationContext.AutoInstall = false;
                            foreach (Action work in s_Work.GetConsumingEnumerable())
                            {
                                work();
                            }
                        }) { IsBackground = true };
                        s_Thread.SetApartmentState(ApartmentState.STA);
                        s_Thread.Start();
                    }
                }
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_Work.Add(() =>
                {
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private static Thread s_Thread;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        // Runs the action on the first form of type T (and name, if given) shown after this call.
        public static void WhenShown<T>(Action<T> action, string typeName = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => !before.Contains(f) && f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        // Answers the next message box; the returned function gives its caption and text.
        public static Func<string> AnswerMessage(DialogResult answer)
        {
            string text = null;
            WhenShown<Form>(f =>
            {
                text = f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                f.DialogResult = answer;
            }, "MessageBoxForm");
            return () => text;
        }

        // Clicks the shown tile whose caption (document caption or first element) is given.
        public static void ClickTile(Control root, string caption)
        {
            Control tile = All(root).First(c => c.GetType().Name == "TileControl" && c.Visible && TileCaption(Field<DevExpress.XtraBars.Docking2010.Views.WindowsUI.Tile>(c, "tile")) == caption);
            tile.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tile, new object[] { EventArgs.Empty });
        }

        public static string[] TileCaptions(Control root)
        {
            return All(root).Where(c => c.GetType().Name == "TileControl" && !c.IsDisposed).Select(c => TileCaption(Field<DevExpress.XtraBars.Docking2010.Views.WindowsUI.Tile>(c, "tile"))).ToArray();
        }

        private static string TileCaption(DevExpress.XtraBars.Docking2010.Views.WindowsUI.Tile tile)
        {
            return tile.Document != null ? tile.Document.Caption : tile.Elements[0].Text;
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                {
                    yield return child;
                }
            }
        }

        // Runs SQL on the open app's local database (test data).
        public static void Sql(string db, string sql)
        {
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), db)))
            {
                connection.Open();
                new Mono.Data.Sqlite.SqliteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
