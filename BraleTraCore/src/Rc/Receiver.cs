using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.Core.Files;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using LocalResources.Properties;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// A receiver of the hub, known by its id: the connections it answers on (the first one
    /// carries the commands), what it told of itself, and its files.
    /// </summary>
    public class Receiver
    {
        private readonly List<RcConnection> _connections = new List<RcConnection>();
        private readonly object _statusLocker = new object();

        public Receiver(UUID uuid, RcSettings settings)
        {
            StaticInfo = new ReceiverStaticInfo { uuid = uuid, Name = settings.ID, RcSettings = settings };
            StatusInfo = new ReceiverStatusInfo { uuid = uuid, State = ReceiverState.Idle };
            Filer = new Filer(this);
            Feed = new MessageFeed(this);
        }

        public UUID Uuid
        {
            get { return StaticInfo.uuid; }
        }

        public ReceiverStaticInfo StaticInfo { get; private set; }
        public ReceiverStatusInfo StatusInfo { get; private set; }
        public Filer Filer { get; private set; }
        public MessageFeed Feed { get; private set; }

        /// <summary>
        /// The runs and the upload going on, if any.
        /// </summary>
        public SpectrumRun Spectrum { get; set; }
        public SpectrumRun ModemSpectrum { get; set; }
        public ReceiverUpload Upload { get; set; }

        public RcConnection[] Connections
        {
            get { lock (_connections) return _connections.ToArray(); }
        }

        public void AddConnection(RcConnection connection)
        {
            lock (_connections) _connections.Add(connection);
            UpdateConnectionStatus();
        }

        /// <summary>
        /// True when the receiver has no connection left.
        /// </summary>
        public bool RemoveConnection(RcConnection connection)
        {
            lock (_connections) _connections.Remove(connection);
            UpdateConnectionStatus();
            return Connections.Length == 0;
        }

        private void UpdateConnectionStatus()
        {
            StatusInfo.ConnectionStatus = Connections.Select(c => new ConnectionStatus
                {
                    Uuid = c.Uuid,
                    ParentUuid = c.Settings.uuid,
                    TermPort = c.Protocol.TermType.ToString(),
                    Info = c.Info,
                    Mode = c.Uuid == LockedConnection ? ConnectionBufferMode.Exclusively : ConnectionBufferMode.Normal
                }).ToArray();
        }

        public GreisProtocol Protocol
        {
            get
            {
                var connection = Connections.FirstOrDefault(c => c.Uuid != LockedConnection);
                if (connection == null)
                    throw new ClientPointException(Connections.Length == 0 ? Resources.ReceiverDisconnectedString : Resources.ReceiverBusyString);
                return connection.Protocol;
            }
        }

        private UUID _lockedConnection;

        /// <summary>
        /// The connection a client holds for its terminal, if any; the status shows it exclusive.
        /// </summary>
        public UUID LockedConnection
        {
            get { return _lockedConnection; }
            set
            {
                _lockedConnection = value;
                UpdateConnectionStatus();
            }
        }

        /// <summary>
        /// Reads which files the receiver logs to and how many it holds (what it last told, when it
        /// does not answer); true when that changed. A file that log A or B has stopped writing to
        /// gets the receiver's auto-run templates.
        /// </summary>
        public bool UpdateStatus()
        {
            lock (_statusLocker)
            {
                var current = new[] { StatusInfo.FileA, StatusInfo.FileB };
                var cur = Command("print,/cur/file");
                if (GreisProtocol.IsReply(cur) && GreisProtocol.Body(cur).Contains("{"))
                    current = FileUtils.CurFilesParse(GreisProtocol.Body(cur));
                int count;
                var files = Command("print,/par/dev/blk/a/files");
                if (!GreisProtocol.IsReply(files) || !int.TryParse(GreisProtocol.Body(files).Trim(), out count)) count = StatusInfo.FileCount;
                var logged = new[] { StatusInfo.FileA, StatusInfo.FileB };
                var changed = StatusInfo.FileA != current[0] || StatusInfo.FileB != current[1] || StatusInfo.FileCount != count;
                StatusInfo.FileA = current[0];
                StatusInfo.FileB = current[1];
                StatusInfo.FileCount = count;
                for (int i = 0; i < logged.Length; i++)
                {
                    var file = logged[i];
                    var fileA = i == 0;
                    if (!string.IsNullOrEmpty(file) && file != current[i])
                        ThreadPool.QueueUserWorkItem(_ => Filer.AutoRun(file, fileA));
                }
                return changed;
            }
        }

        private const int PositionTimeout = 10000;

        private static readonly MessageSpecification[] PositionMessages = new[] { "RT", "PG" }
            .Select(id => new MessageSpecification { MessageId = id, Rate = 1 }).ToArray();

        /// <summary>
        /// Takes the receiver's position (StaticInfo's GeoPoint) from one epoch of its messages:
        /// the geodetic position PG, when the receiver has one. A receiver that ends no epoch in
        /// time keeps the position it had.
        /// </summary>
        public void ReadPosition()
        {
            var subscriber = UUID.Random();
            var read = new ManualResetEvent(false);
            try
            {
                Feed.Subscribe(subscriber, PositionMessages, messages =>
                    {
                        var epoch = new Dictionary<string, DecoderBuffElement>();
                        foreach (var message in messages.Select(NetTelnerenDecoder.Decode).Where(m => m.DataCode == DecoderDataCode.Telneren))
                            epoch[message.Header] = message;
                        var info = RcInfoParseMsg.Parse(epoch);
                        if (info.Pg)
                            StaticInfo.RcSettings.GeoPoint = new GeoPoint { LatDouble = info.DecLatDouble, LonDouble = info.DecLonDouble, Alt = info.Alt };
                        read.Set();
                    });
                read.WaitOne(PositionTimeout);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            finally
            {
                try
                {
                    Feed.Unsubscribe(subscriber);
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
            }
        }

        /// <summary>
        /// Runs one GREIS command; the reply, or null when none came.
        /// </summary>
        public string Command(string command)
        {
            return Protocol.Command(command, GreisProtocol.DefaultTimeout);
        }

        /// <summary>
        /// Runs each element's command on the receiver, as many times as its Attempts allow while
        /// no reply comes, and fills in the reply and its error code.
        /// </summary>
        public ClientDataPacket SendPack(ClientDataPacket packet)
        {
            var timeout = packet.Timeout > 0 ? packet.Timeout : GreisProtocol.DefaultTimeout;
            foreach (var element in packet.Elements)
            {
                string reply = null;
                for (int attempt = 0; reply == null && attempt < Math.Max(1, element.Attempts); attempt++)
                    reply = Protocol.Command(element.inputValue ?? string.Empty, timeout);
                if (reply == null)
                {
                    element.ErrCode = PackElementErrCode.system;
                    element.ErrData = Resources.ReplyTimeoutString;
                    continue;
                }
                element.OutRaw = reply;
                element.OutValue = GreisProtocol.Body(reply);
                element.ErrCode = GreisProtocol.IsReply(reply) ? PackElementErrCode.none : PackElementErrCode.receiver;
            }
            return packet;
        }
    }
}
