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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FRM_Main());
        }
    }
}
