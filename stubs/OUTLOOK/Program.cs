// Stands in for the mail client OUTLOOK: "/a <file>" opens a new mail with that attachment; it logs the attachment.
using System;
using System.IO;

namespace RalvaLio.Stubs
{
    static class Outlook
    {
        //====================================================================================
        // Appends the attachment's path and size (or "missing") to OUTLOOK.log beside the exe.
        //====================================================================================
        static int Main(string[] args)
        {
            int ix = Array.IndexOf(args, "/a");
            string file = ix >= 0 && ix + 1 < args.Length ? args[ix + 1] : string.Empty;
            string local = file.Replace('\\', Path.DirectorySeparatorChar);
            string state = File.Exists(local) ? new FileInfo(local).Length + " bytes" : "missing";
            string log = Path.Combine(Path.GetDirectoryName(typeof(Outlook).Assembly.Location), "OUTLOOK.log");
            File.AppendAllText(log, string.Format("{0:yyyy-MM-dd HH:mm:ss} attachment {1} ({2}){3}", DateTime.Now, file, state, Environment.NewLine));
            return 0;
        }
    }
}
