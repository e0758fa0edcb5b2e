/*
 * Adapts a ConnectionSet for a WPF editor and sends it to the server through Client. It keeps a
 * separate editable name/value property list for every ConnectionChannelType. Switching
 * ChannelType only changes which list is shown and saved, so the other lists keep their values.
 * Only the list for the current type starts from the connection's stored properties; the rest
 * start from ConnectionSet's default dictionaries. Available ports live in static arrays filled by
 * GetPorts and are copied into each instance by UpdatePorts. GetSettingsFromWrapper folds the
 * selected list, the remote port and the name back into the ConnectionSet before each add or edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Globalization;
using BraleTra;
using System.ServiceModel;
using LocalResources.Properties;
using BraleTra.ServiceTypes;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class ConnectionWpfWrapper : SettingsWpfWrapper
    {
        public ConnectionSet Connection
        {
            // Returns null when the base holds settings of another type.
            get { return EditedSettings as ConnectionSet; }
        }

        private ClientDataReceiver _receiver;

        public ClientDataReceiver Receiver
        {
            get
            {
                return _receiver;
            }
            set
            {
                _receiver = value;
                RaisePropertyChanged("Receiver");
            }
        }

        private string[] _serialPortsAvailable;
        /// <summary>
        /// Shared by every instance and filled by SetSerialPorts. Each wrapper copies it in
        /// UpdatePorts, so a refresh of the static array shows only after UpdatePorts runs.
        /// </summary>
        public static string[] SerialPorts;
        public ConnectionChannelType ChannelType
        {
            get
            {
                return Connection.ChannelType;
            }
            set
            {
                // Writes straight into the ConnectionSet. The property list for the new type
                // already exists in Properties, so nothing is rebuilt here.
                Connection.ChannelType = value;
                RaisePropertyChanged("ChannelType");
                // Switching to USB may pre-fill the port when exactly one is available; see
                // InitUsbProperties.
                if (ChannelType == ConnectionChannelType.USB)
                    InitUsbProperties();
            }
        }

        private string _receiverName;

        public string ReceiverName
        {
            get
            {
                return _receiverName;
            }
            set
            {
                _receiverName = value;
                RaisePropertyChanged("ReceiverName");
            }
        }

        public string SlotName
        {
            get
            {
                // Reads and writes Connection.Name directly. ReceiverName is a separate field that
                // is copied into Connection.Name only on save.
                return Connection.Name;
            }
            set
            {
                Connection.Name = value;
                RaisePropertyChanged("SlotName");
            }
        }

        public string[] SerialPortsAvailable
        {
            get { return _serialPortsAvailable; }
            set
            {
                _serialPortsAvailable = value;
                RaisePropertyChanged("SerialPortsAvailable");
            }
        }

        public static string[] UsbPorts;
        private string[] _usbPortsAvailable;

        public string[] UsbPortsAvailable
        {
            get { return _usbPortsAvailable; }
            set
            {
                _usbPortsAvailable = value;
                RaisePropertyChanged("UsbPortsAvailable");
            }
        }

        public static string[] CanPorts;
        private string[] _canPortsAvailable;

        public string[] CanPortsAvailable
        {
            get { return _canPortsAvailable; }
            set
            {
                _canPortsAvailable = value;
                RaisePropertyChanged("CanPortsAvailable");
            }
        }

        public static RemotePort[] RemotePorts;
        private RemotePort[] _remotePortsAvailable;

        public RemotePort[] RemotePortsAvailable
        {
            get
            {
                return _remotePortsAvailable;
            }
            set
            {
                _remotePortsAvailable = value;
                RaisePropertyChanged("RemotePortsAvailable");
            }
        }

        /// <summary>
        /// Selected remote port. GetRemotePort builds it from the Remote property list, and
        /// GetRemoteProperties writes it back.
        /// </summary>
        public RemotePort RemotePort
        {
            get
            {
                return _remotePort;
            }
            set
            {
                _remotePort = value;
                RaisePropertyChanged("RemotePort");
            }
        }

        /// <summary>
        /// Holds one editable list per channel type, filled once in the constructor. Lookups such
        /// as Properties[ChannelType] rely on CreateProperties having added every type.
        /// </summary>
        private readonly Dictionary<ConnectionChannelType, ObservableCollection<StringPropery>> _properties = new Dictionary<ConnectionChannelType, ObservableCollection<StringPropery>>();

        public Dictionary<ConnectionChannelType, ObservableCollection<StringPropery>> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Shared read-only choice list. It also offers 4800, which BaudRate lacks.
        /// </summary>
        private static readonly IEnumerable _terminalBaudRate = new[] { "4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "1500000" };
        public static IEnumerable TerminalBaudRate
        {
            get { return _terminalBaudRate; }
        }

        private static readonly IEnumerable _baudRate = new[]
                                                              {
                                                                  "9600",
                                                                  "19200",
                                                                  "38400",
                                                                  "57600",
                                                                  "115200",
                                                                  "230400",
                                                                  "460800",
                                                                  "1500000"
                                                              };

        public static IEnumerable BaudRate
        {
            get { return _baudRate; }
        }

        /// <summary>
        /// Unlike the baud lists, DataBitsList and CanBaudRateList have setters, so assigning a new
        /// list changes the choices for all instances.
        /// </summary>
        private static IEnumerable _dataBitsList = new[]
                                                         {
                                                             "7",
                                                             "8"
                                                         };

        public static IEnumerable DataBitsList
        {
            get { return _dataBitsList; }
            set { _dataBitsList = value; }
        }

        private static IEnumerable _canBaudRateList = new[]
                                                       {
                                                           "50K",
                                                           "62K",
                                                           "100K",
                                                           "125K",
                                                           "250K",
                                                           "500K",
                                                           "1M"
                                                       };

        public static IEnumerable CanBaudRateList
        {
            get { return _canBaudRateList; }
            set { _canBaudRateList = value; }
        }

        /// <summary>
        /// Builds a list for each enum value. The current channel type gets the connection's own
        /// properties so that saved values are edited; the other types get defaults. Dictionary.Add
        /// throws on a repeated key, so this runs once per instance. On an exception, types not yet
        /// added stay missing and the error is only logged.
        /// </summary>
        private void CreateProperties()
        {
            try
            {
                foreach (ConnectionChannelType type in Enum.GetValues(typeof(ConnectionChannelType)))
                {
                    Properties.Add(type,
                                   type == Connection.ChannelType
                                       ? CreateConnectionProperties()
                                       : CreateNewProperties(type));
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private ObservableCollection<StringPropery> CreateConnectionProperties()
        {
            if (Connection.ChannelType == ConnectionChannelType.TCP)
            {
                // For TCP, adds the Ssl and Raw keys with "False" (from bool.ToString) when
                // absent, so the editor always shows them. This changes Connection.Properties
                // itself, not just the returned list.
                if (!Connection.Properties.ContainsKey(Constants.SslProperty))
                    Connection.Properties.Add(Constants.SslProperty, false.ToString());

                if (!Connection.Properties.ContainsKey(Constants.RawProperty))
                    Connection.Properties.Add(Constants.RawProperty, false.ToString());
            }

            var res = new ObservableCollection<StringPropery>();

            // Copies values into new StringPropery objects. Edits reach the connection only when
            // GetSettingsFromWrapper rebuilds Connection.Properties from them.
            foreach (string key in Connection.Properties.Keys)
            {
                res.Add(new StringPropery() { Name = key, Value = Connection.Properties[key] });
            }
            return res;
        }

        private void InitUsbProperties()
        {
            try
            {
                // With exactly one USB port, for example {"P1"}, "P1" becomes the first USB
                // property value. This happens only when the stored connection has no
                // UsbReceiverId key, so a saved choice is kept. Zero or several ports leave the
                // value alone.
                if (UsbPortsAvailable != null && UsbPortsAvailable.Count() == 1 && !Connection.Properties.Keys.Contains("UsbReceiverId"))
                {
                    // Treats the first entry of the USB list as the port. A missing or empty USB
                    // list throws here and is only logged.
                    Properties[ConnectionChannelType.USB][0].Value = UsbPortsAvailable[0];
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        private static ObservableCollection<StringPropery> CreateNewProperties(ConnectionChannelType cahnnelType)
        {
            Dictionary<string, string> parameters;
            // TCP, UDP and TCPCL share the TCP default dictionary; any other type gets an empty
            // list.
            switch (cahnnelType)
            {
                case ConnectionChannelType.Serial:
                    parameters = ConnectionSet.GetSerDictionary();
                    break;
                case ConnectionChannelType.TCP:
                case ConnectionChannelType.UDP:
                case ConnectionChannelType.TCPCL:
                    parameters = ConnectionSet.GetTcpDictionary();
                    break;
                case ConnectionChannelType.USB:
                    parameters = ConnectionSet.GetUsbDictionary();
                    break;
                case ConnectionChannelType.CAN:
                    parameters = ConnectionSet.GeCanDictionary();
                    break;
                case ConnectionChannelType.Remote:
                    parameters = ConnectionSet.GeRemoteDictionary();
                    break;
                default:
                    parameters = new Dictionary<string, string>();
                    break;
            }
            return StringDictToPropCollection(parameters);
        }

        private static ObservableCollection<StringPropery> StringDictToPropCollection(Dictionary<string, string> stringDict)
        {
            var res = new ObservableCollection<StringPropery>();

            foreach (string key in stringDict.Keys)
            {
                res.Add(new StringPropery() { Name = key, Value = stringDict[key] });
            }
            return res;
        }

        public ConnectionWpfWrapper(ConnectionSet connection, Client client)
            : base(connection, client)
        {
            // Order matters: UpdatePorts reads Properties to derive the remote port and the USB
            // pre-fill, so CreateProperties must run first.
            CreateProperties();
            UpdatePorts();
            InitName();
        }

        private string _defaultName;
        private RemotePort _remotePort;

        private void InitName()
        {
            // Sets the calling thread's UI culture from the configured locale before reading the
            // resource, so the default name is localized. The culture change stays on that thread
            // afterwards.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Config.Instance.CurrentLocale);
            _defaultName = Resources.ReceiverDefaultString;
            // An empty stored name shows the localized default instead.
            ReceiverName = string.IsNullOrEmpty(Connection.Name) ? _defaultName : Connection.Name;
        }

        /// <summary>
        /// A new connection gets a random UUID and default settings for its channel type.
        /// </summary>
        public ConnectionWpfWrapper(Client client)
            : this(new ConnectionSet() { uuid = UUID.Random() }, client)
        {
        }

        /// <summary>
        /// Calls GetSettingsFromWrapper on the source first, which writes the source's pending
        /// edits into its own ConnectionSet. It then wraps a copy, so edits made through the new
        /// wrapper leave the source untouched.
        /// </summary>
        public ConnectionWpfWrapper(ConnectionWpfWrapper connectionWpfWrapper)
            : this(connectionWpfWrapper.GetSettingsFromWrapper().CopySettings() as ConnectionSet, connectionWpfWrapper.Client)
        {
        }

        public static ConnectionWpfWrapper[] WrapConnectionsArray(ConnectionSet[] connections, Client client)
        {
            // A null array throws. Every wrapper created here shares the same client.
            if (connections == null)
                throw new ArgumentNullException("connections");

            return connections.Select(con => new ConnectionWpfWrapper(con, client)).ToArray();
        }

        public override string DeleteConfirmationString
        {
            get { return Resources.ConnectionDeleteConfirmation; }
        }

        public override SettingsWpfWrapper[] GetWrappersArrayFromServer()
        {
            // Fetches the current list from the server and wraps each entry anew, so unsaved
            // wrapper state is not carried over.
            return WrapConnectionsArray(Client.ConnectGetList().ConnectionSet, Client);
        }

        public override EditedSettings GetSettingsFromWrapper()
        {
            // The remote port selection lives outside the property list, so it is written back
            // before the list is converted.
            if (ChannelType == ConnectionChannelType.Remote)
                GetRemoteProperties();

            // ToDictionary throws if two properties share a name.
            Connection.Properties = Properties[ChannelType].ToDictionary(property => property.Name, property => property.Value);

            // Connection.Name is set from ReceiverName only while it is still empty and the
            // default was changed. For example, a new connection renamed to "Lab" saves "Lab",
            // while one left at the localized default keeps an empty name.
            if (String.IsNullOrEmpty(SlotName) && ReceiverName != _defaultName)
                Connection.Name = ReceiverName;

            return Connection;
        }

        public override void AddSettingsToBase()
        {
            // Sends the folded-back ConnectionSet, so pending edits in the property lists are
            // included.
            Client.ConnectAdd(GetSettingsFromWrapper() as ConnectionSet);
        }

        public override void DeleteSettingsFromBase()
        {
            // Deletes by UUID alone; unsaved edits do not matter here.
            Client.ConnectDelete(Connection.uuid);
        }

        public override void EditSetting()
        {
            Client.ConnectEdit(GetSettingsFromWrapper() as ConnectionSet);
        }

        public static void GetPorts(IConnectionClient client)
        {
            // Fetches port lists from the server into the shared static arrays. Existing wrappers
            // see them only after their UpdatePorts runs.
            var conParams = client.ConnectGetList();
            SetSerialPorts(conParams);
            UsbPorts = conParams.UsbPorts;
            CanPorts = conParams.CanPorts;
            RemotePorts = conParams.RemotePorts;
        }

        public static void GetPorts(ConnectionParams connectionParams)
        {
            // Same as the overload above, but uses parameters that were already fetched.
            SetSerialPorts(connectionParams);
            UsbPorts = connectionParams.UsbPorts;
            CanPorts = connectionParams.CanPorts;
            RemotePorts = connectionParams.RemotePorts;
        }

        public static void SetSerialPorts(ConnectionParams connectionParams)
        {
            var toSort = connectionParams.SerialPorts.ToList();
            try
            {
                // Sorts by the number after the first three characters. For example, "COM9" sorts
                // before "COM10", while plain string order would put "COM10" first.
                toSort.Sort((s1, s2) => (int.Parse(s1.Substring(3)).CompareTo(int.Parse(s2.Substring(3)))));
            }
            catch (Exception)
            {
                // A name that is too short, or has no number after three characters, makes Parse
                // throw. The whole list then falls back to default string order.
                toSort.Sort();
            }

            SerialPorts = toSort.ToArray();
        }

        public void UpdatePorts()
        {
            // Copies the shared arrays into this instance, raising a change notification for each,
            // then re-derives RemotePort against the new list.
            SerialPortsAvailable = SerialPorts;
            UsbPortsAvailable = UsbPorts;
            CanPortsAvailable = CanPorts;
            RemotePortsAvailable = RemotePorts;
            GetRemotePort();
            if (ChannelType == ConnectionChannelType.USB)
                InitUsbProperties();
        }

        private void GetRemotePort()
        {
            try
            {
                // Assumes the Remote list holds the UUID, the protocol type name and the info at
                // positions 0, 1 and 2.
                RemotePort remotePort = new RemotePort
                {
                    uuid = UUID.Parse(Properties[ConnectionChannelType.Remote][0].Value),
                    ProtocolType = (ConnectionProtocolType)Enum.Parse(typeof(ConnectionProtocolType), Properties[ConnectionChannelType.Remote][1].Value),
                    Info = Properties[ConnectionChannelType.Remote][2].Value
                };

                // Replaces the parsed value with the matching available port (the last one if
                // several share the UUID), so the selection is an object taken from
                // RemotePortsAvailable.
                if (RemotePortsAvailable != null && RemotePortsAvailable.Count()>0)
                    foreach (var item in RemotePortsAvailable.Where(rp => rp.uuid == remotePort.uuid))
                        remotePort = item;

                RemotePort = remotePort;
            }
            catch (Exception e)
            {
                // An unparsable UUID or unknown protocol name ends here, and an empty RemotePort
                // is selected instead.
                Log.Write(e);
                RemotePort = new RemotePort();
            }
        }

        /// <summary>
        /// Reverse of GetRemotePort, writing the same three positions. It is called only for the
        /// Remote channel, just before saving.
        /// </summary>
        private void GetRemoteProperties()
        {
            Properties[ConnectionChannelType.Remote][0].Value = RemotePort.uuid.ToString();
            Properties[ConnectionChannelType.Remote][1].Value = RemotePort.ProtocolType.ToString();
            Properties[ConnectionChannelType.Remote][2].Value = RemotePort.Info;
        }
    }
}
