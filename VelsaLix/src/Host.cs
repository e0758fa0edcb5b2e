/*
 * Runs a process's WCF service endpoints around the shared Hub singleton. The constructor names
 * the app, initializes and starts the hub, and then opens the client and stream service hosts.
 * InitAsNetHub or InitAsNetView is then called to set up the process for its role. Close
 * terminates the hub before it closes the hosts, and Dispose releases the hosts.
 */
namespace VelsaLix
{
    using BraleTra;
    using BraleTra.Core.Files;
    using BraleTra.Core.Rc;
    using BraleTra.ServiceTypes;
    using BraleTra.ServiceTypes.Interfaces;
    using System;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows.Threading;
    using Log = BraleTra.Log;

    public class Host : IDisposable
    {
        /// <summary>
        /// Opened by the constructor; the port of its first base address is passed to the UDP echo
        /// in InitAsNetHub.
        /// </summary>
        private readonly ServiceHost _clientPointHost;
        private readonly ServiceHost _streamPointHost;
        /// <summary>
        /// Assigned only by InitAsNetHub, so it stays null in any other role.
        /// </summary>
        private ServiceHost _remoteConnectPointHost;
        private bool _disposed;
        
        public Host(AssemblyName asm)
        {
            Config.AppName = asm.Name;
            Hub.Instance.Init();
            Hub.Instance.Start(asm);

            // CurrentDispatcher creates a dispatcher for this thread if none exists, so that it
            // exists before any service opens.
            var dispatcher = Dispatcher.CurrentDispatcher;

            // static services
            _clientPointHost = new ServiceHost(typeof(ClientPoint));
            // If another process already holds the client endpoint address, Open throws
            // AddressAlreadyInUseException, which is rethrown as BraleTraException and stops
            // construction here.
            try
            {
                _clientPointHost.Open();
            }
            catch (AddressAlreadyInUseException)
            {
                throw new BraleTraException("NetView is already started");
            }
            _clientPointHost.Faulted += WcfFaultedHandler;
            _clientPointHost.Closed += WcfCloseddHandler;

            // Opened only after the client host succeeded; any exception from this Open reaches
            // the caller unwrapped.
            _streamPointHost = new ServiceHost(typeof(StreamPoint));
            _streamPointHost.Open();
            _streamPointHost.Faulted += WcfFaultedHandler;
            _streamPointHost.Closed += WcfCloseddHandler;
        }

        /// <summary>
        /// Shared by all three hosts; it writes the first base address to the log and ignores
        /// senders that are not a ServiceHost.
        /// </summary>
        static void WcfCloseddHandler(object sender, EventArgs e)
        {
            var host = sender as ServiceHost;
            if (host == null) return;
            Log.Write("Host Closed " + host.BaseAddresses[0]);
        }

        static void WcfFaultedHandler(object sender, EventArgs e)
        {
            var host = sender as ServiceHost;
            if (host == null) return;
            Log.Write("Host Faulted " + host.BaseAddresses);
        }

        /// <summary>
        /// Services are stopped around compaction so the database is not in use meanwhile; if
        /// CompressDb throws, StartServices is not reached.
        /// </summary>
        public void CompressDb()
        {
            Hub.Instance.StopServices();
            Hub.Instance.CompressDb();
            Hub.Instance.StartServices();
        }

        public void InitAsNetMonitor()
        {
        }

        public void InitAsNetHub()
        {
            Console.WriteLine("InitAsNetHub " + DateTime.UtcNow.TimeOfDay);

            // dynamic services
            _remoteConnectPointHost = new ServiceHost(typeof (RemoteConnectPoint));
            _remoteConnectPointHost.Open();
            _remoteConnectPointHost.Faulted += WcfFaultedHandler;
            _remoteConnectPointHost.Closed += WcfCloseddHandler;

            Hub.Instance.StartServices();
            
            // With no base address, no UDP echo starts and the exit line is not written.
            if (_clientPointHost.BaseAddresses.Count <= 0) return;
            Hub.Instance.UdpEchoStart(_clientPointHost.BaseAddresses[0].Port);
            Console.WriteLine("InitAsNetHub exit " + DateTime.UtcNow.TimeOfDay);
        }

        public void InitAsNetView()
        {
            ClearCashedData();
            FileDB.DeleteAllFilesFromDb();
            RcDb.RcSettingsGet();
            var cl = Hub.Instance.ConnectGetList();
            // Adds connections only when fewer than ten exist, and then adds ten more: with three
            // existing, the list ends with thirteen.
            if (cl.ConnectionSet.Length >= 10) return;

            for (int i = 0; i < 10; i++)
            {
                var c = new ConnectionSet
                    {
                        uuid = UUID.Random(),
                        Enabled = true,
                        Properties = ConnectionSet.GetTcpDictionary()
                    };

                Hub.Instance.ConnectAdd(c);
            }
        }

        private static void ClearCashedData()
        {
            if (!Directory.Exists(Config.CacheDirectoryName)) return;
            try
            {
                // Deletes only the files directly in the cache folder; on the first failure the
                // exception is logged and the remaining files stay.
                foreach (var s in Directory.GetFiles(Config.CacheDirectoryName))File.Delete(s);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public void Close()
        {
            // The hub is terminated before the hosts close; _remoteConnectPointHost is null unless
            // this runs as a hub.
            Hub.Instance.Terminate();
            _clientPointHost?.Close();
            _streamPointHost?.Close();
            _remoteConnectPointHost?.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls, including the later finalizer path, no-ops.
            if (_disposed) return;
            if(disposing)
            {
                (_clientPointHost as IDisposable)?.Dispose();
                (_streamPointHost as IDisposable)?.Dispose();
                (_remoteConnectPointHost as IDisposable)?.Dispose();
            }
            _disposed = true;
        }

        ~Host()
        {
            // Passes false so the finalizer leaves the managed host objects alone.
            Dispose(false);
        }
    }
}
