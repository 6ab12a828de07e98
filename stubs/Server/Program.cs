// Stands in for the data server host: serves IDataServices and IApps on 127.0.0.1 until killed.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using RalvaLio.AppServices;
using RalvaLio.DataServices;

namespace RalvaLio.Stubs
{
    static class Program
    {
        //====================================================================================
        // DataServer.exe [port] [store file]: port 8733 and Store/server.db beside the exe by
        // default; a missing store is created from server.sql.
        //====================================================================================
        static int Main(string[] args)
        {
            try
            {
                int port = 8733;
                string store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Store", "server.db");
                foreach (string arg in args)
                {
                    if (int.TryParse(arg, out int number))
                    {
                        port = number;
                    }
                    else
                    {
                        store = Path.GetFullPath(arg);
                    }
                }
                DataServer server = new DataServer(store, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.sql"));
                ServiceHost host = new ServiceHost(server);
                host.AddServiceEndpoint(typeof(IDataServices), Binding(), string.Format("http://127.0.0.1:{0}/DataServices", port));
                host.AddServiceEndpoint(typeof(IApps), Binding(), string.Format("http://127.0.0.1:{0}/AppServices", port));
                host.Open();
                Console.WriteLine("DataServer listening on http://127.0.0.1:{0}/DataServices and /AppServices, store {1}", port, store);
                // Runs until killed; does not read stdin, so it works in the background.
                new ManualResetEvent(false).WaitOne();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        //====================================================================================
        // One binding per endpoint: Mono's ServiceHost serves only the first of the endpoints
        // that share a binding instance. Exact keeps the listener on 127.0.0.1 (the default
        // StrongWildcard listens on every address). Limits are large for DataSets and images.
        //====================================================================================
        static BasicHttpBinding Binding()
        {
            return new BasicHttpBinding
            {
                HostNameComparisonMode = HostNameComparisonMode.Exact,
                MaxReceivedMessageSize = 64 * 1024 * 1024,
                MaxBufferSize = 64 * 1024 * 1024,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
        }
    }
}
