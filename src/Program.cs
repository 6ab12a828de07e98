using System;
using System.Windows.Forms;

namespace RalvaLio
{
    static class Program
    {
        //====================================================================================
        // The start: opens the main window.
        //====================================================================================
        [STAThread]
        static void Main()
        {
            // No WinForms synchronization context on the UI thread: Mono's WCF client posts its
            // completions to it, and a service call made from a handler then waits for ever.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // As .NET does by default (Mono ends the program): an exception that escapes a handler
            // is shown, and the program goes on unless the user quits.
            Application.ThreadException += (s, e) =>
            {
                if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
                {
                    Application.Exit();
                }
            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FRM_Main());
        }
    }
}
