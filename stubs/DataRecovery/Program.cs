// Stands in for DataRecovery.exe, started by Utils.LaunchRepair with "<...>\Data" <AppID>: it logs the call.
using System;
using System.IO;
using System.Linq;

namespace RalvaLio.Stubs
{
    static class DataRecovery
    {
        //====================================================================================
        // Appends the time and the arguments to DataRecovery.log beside the exe.
        //====================================================================================
        static int Main(string[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, string.Join(" ", args.Select(a => "\"" + a + "\"")), Environment.NewLine);
            // Utils.LaunchRepair names the exe with a backslash, which Mono keeps in the path.
            string exe = typeof(DataRecovery).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "DataRecovery.log"), line);
            return 0;
        }
    }
}
