using System;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// An enabled connection slot: keeps its channel open and, while a receiver answers on it,
    /// makes that receiver one of the hub's. A lost or refused channel is tried again.
    /// </summary>
    public class RcConnection
    {
        private const int RetryInterval = 5000;
        private readonly ManualResetEvent _stopped = new ManualResetEvent(false);
        private readonly ManualResetEvent _closed = new ManualResetEvent(false);
        private readonly ManualResetEvent _attempted = new ManualResetEvent(false);
        private readonly Driver _incoming;
        private Driver _driver;

        public RcConnection(ConnectionSet set)
        {
            Settings = set;
            Uuid = UUID.Random();
        }

        /// <summary>
        /// A receiver that dialed in on the driver's channel: tried once, and gone from the hub
        /// when its channel closes.
        /// </summary>
        public RcConnection(ConnectionSet set, Driver incoming) : this(set)
        {
            _incoming = incoming;
        }

        /// <summary>
        /// This channel; its parent is the connection set.
        /// </summary>
        public UUID Uuid { get; private set; }

        public ConnectionSet Settings { get; private set; }

        public ConnectionInfo Info
        {
            get { return new ConnectionInfo { Name = string.IsNullOrEmpty(Settings.Name) ? Settings.ChannelType.ToString() : Settings.Name }; }
        }
        public GreisProtocol Protocol { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// The real-time logging that holds the connection, if any.
        /// </summary>
        public RealTimeLogging RealTime { get; set; }

        public void Start()
        {
            new Thread(Run) { IsBackground = true, Name = "Connection " + Settings.uuid }.Start();
        }

        /// <summary>
        /// Waits for the end of the first try to reach the receiver.
        /// </summary>
        public bool WaitAttempt(int timeout)
        {
            return _attempted.WaitOne(timeout);
        }

        public void Stop()
        {
            _stopped.Set();
            var driver = _driver;
            if (driver != null) driver.Close();
        }

        /// <summary>
        /// The driver of the set's channel type. The hub has no CAN adapter to reach a device on a
        /// CAN port, so such a slot fails with its error.
        /// </summary>
        public static Driver CreateDriver(ConnectionSet set)
        {
            switch (set.ChannelType)
            {
                case ConnectionChannelType.Serial:
                    return new DriverSer(set);
                case ConnectionChannelType.USB:
                    return new DriverUsbIo(set);
                case ConnectionChannelType.UDP:
                    return new DriverUdp(set);
                case ConnectionChannelType.TCPCL:
                    return new DriverTcpCl(set);
                case ConnectionChannelType.Remote:
                    return new DriverRemote(set);
                case ConnectionChannelType.CAN:
                    throw new BraleTraException(Resources.CanConnectionError);
                default:
                    return new DriverTcp(set);
            }
        }

        private void Run()
        {
            do
            {
                bool attached = false;
                try
                {
                    _closed.Reset();
                    Protocol = new GreisProtocol();
                    Protocol.Closed += (s, e) => _closed.Set();
                    _driver = _incoming ?? CreateDriver(Settings);
                    _driver.SetHandler(Protocol);
                    if (!_stopped.WaitOne(0) && _driver.DriverScanActivate())
                    {
                        Message = string.Empty;
                        attached = Hub.Instance.ReceiverAttach(this);
                        _attempted.Set();
                        if (attached) WaitHandle.WaitAny(new WaitHandle[] { _stopped, _closed });
                    }
                    else Message = Resources.ReceiverDontRespond;
                }
                catch (Exception ex)
                {
                    Message = ex.Message;
                }
                finally
                {
                    _attempted.Set();
                    if (_driver != null) _driver.Close();
                    if (attached) Hub.Instance.ReceiverDetach(this);
                }
            } while (_incoming == null && !_stopped.WaitOne(RetryInterval));
            if (_incoming != null) Hub.Instance.ConnectDisconnect(Settings.uuid, false);
        }
    }
}
