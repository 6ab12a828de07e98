/*
 * Offers two static helpers: a TCP reachability probe that returns false instead of throwing, and
 * a recovery routine that starts DataRecovery.exe from the executable's folder and then ends the
 * running RalvaLio processes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;

namespace RalvaLio
{
    public class Utils
    {
        public static bool CheckServer(string Server, int timeout)
        {
            // Server is "host:port" ("Report Server" in service.config); it is reachable when a
            // connection opens within timeout milliseconds.
            try
            {
                // A Server with no colon makes address[1] throw, and a non-numeric port makes
                // int.Parse throw; the catch turns both into false.
                string[] address = Server.Split(':');
                using (TcpClient client = new TcpClient())
                {
                    // Wait gives false when the connect has not finished within timeout, and a
                    // refused connect throws from Wait, so only a connection completed in time
                    // yields true.
                    return client.ConnectAsync(address[0], int.Parse(address[1])).Wait(timeout) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static void LaunchRepair()
        {
            string FileRootPath = string.Format("{0}\\DordaRio\\RalvaLio", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            MessageBox.Show("An error has been detected\r\nThe application will close and launch and attempt to recover", "Recovery", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Process proc = new Process();
            proc.StartInfo.FileName = String.Format("{0}\\DataRecovery.exe", Path.GetDirectoryName(Application.ExecutablePath));
            // Both arguments come from the "AppID" value in the AppDomain data, so an unset AppID
            // throws here before anything launches. For AppID X, the arguments are the quoted
            // folder "…\DordaRio\RalvaLio\X\Data" followed by X.
            proc.StartInfo.Arguments = string.Format("{0} {1}", string.Format("\"{0}\\{1}\\Data\"", FileRootPath, AppDomain.CurrentDomain.GetData("AppID").ToString()), AppDomain.CurrentDomain.GetData("AppID").ToString() );
            proc.StartInfo.RedirectStandardInput = false;
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            proc.StartInfo.UseShellExecute = true;
            // The "runas" verb needs UseShellExecute true to request elevation; if the user
            // declines it, Start throws and no process is killed.
            proc.StartInfo.Verb = "runas";
            proc.Start();
            // Runs only after Start, so the recovery tool launches first; every process named
            // RalvaLio is then killed, this one (if it is among them) last.
            var runningProcesses = Process.GetProcessesByName("RalvaLio");
            bool self = false;
            if (runningProcesses != null)
            {
                foreach (Process process in runningProcesses)
                {
                    // Processes are matched by Id, so other running instances are killed while
                    // this one is only marked.
                    if (process.Id == Process.GetCurrentProcess().Id)
                    {
                        self = true;
                    }
                    else
                    {
                        process.Kill();
                    }
                }
            }
            if (self)
            {
                Process.GetCurrentProcess().Kill();
            }
        }
    }
}
