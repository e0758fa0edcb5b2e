/*
 * Describes one receiver's status as a serializable snapshot that combines text readings, a state,
 * a starting list of devices and an array of connection statuses. The derived properties are
 * computed on each read from the connection status array. Connected gates HasChannels,
 * SingleChannel gates SingleFileBusyChannel, and ChannelStatus turns those checks into a display
 * string from the resources. Because the private fields carry the DataMember attributes, the
 * serialized names follow the field names rather than the property names.
 */
using System.Collections.Generic;
using System.Linq;
using LocalResources.Properties;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Disconnected is -1, so the zero value that an unassigned state takes is Parked.
    /// </summary>
    public enum ReceiverState
    {
        Disconnected = -1,
        Parked = 0,
        Preparing = 1,
        CpDiscovery = 2,
        Connecting = 3,
        Idle = 4,
        Active = 5,
        Overriding = 6,
        Shutdown = 7,
        NeedsConfiguration = 8,
    }

    [System.Runtime.Serialization.DataContract]
    public class ReceiverStatusInfo
    {
        [System.Runtime.Serialization.DataMember]
        private UUID _uuid = UUID.Zero;
        [System.Runtime.Serialization.DataMember]
        private string _status = string.Empty;
        [System.Runtime.Serialization.DataMember]
        private string _upTime = string.Empty;
        /// <summary>
        /// Has no initializer, so a newly constructed instance reports Parked.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private ReceiverState _state;
        [System.Runtime.Serialization.DataMember]
        private string _fileA = string.Empty;
        [System.Runtime.Serialization.DataMember]
        private string _fileB = string.Empty;
        /// <summary>
        /// The memory and CPU readings default to a dash, while the other text fields default to
        /// empty.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private string _memUsed = "-";
        [System.Runtime.Serialization.DataMember]
        private string _memTot = "-";
        [System.Runtime.Serialization.DataMember]
        private string _cpu = "-";
        [System.Runtime.Serialization.DataMember]
        private string _curMem = string.Empty;
        [System.Runtime.Serialization.DataMember]
        private int _fileCount;
        /// <summary>
        /// Starts as an empty array rather than null, because Connected and SingleChannel read its
        /// Length directly. ConnectionStatus must therefore not be set to null.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private ConnectionStatus[] _connectionStatus = new ConnectionStatus[0];
        /// <summary>
        /// Each new instance starts with five devices, one for each symbol B, W, G, U and C, and
        /// each is unavailable through Device's own initializer.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private List<Device> _devices = new List<Device> {
                                                               new Device { symbol = DeviceType.B },
                                                               new Device { symbol = DeviceType.W },
                                                               new Device { symbol = DeviceType.G },
                                                               new Device { symbol = DeviceType.U },
                                                               new Device { symbol = DeviceType.C }
                                                           };
        [System.Runtime.Serialization.DataMember]
        private SpectrumCondition _spectrumCondition  = new SpectrumCondition();

        public List<Device> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        public SpectrumCondition SpectrumCondition
        {
            get { return _spectrumCondition; }
            set { _spectrumCondition = value; }
        }

        /// <summary>
        /// Force outside parties to respect the property and not do the direct assignment
        /// </summary>
        public UUID uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        /// <summary>
        /// True when at least one connection entry exists. The contents of the entries are not
        /// examined.
        /// </summary>
        public bool Connected
        {
            get { return _connectionStatus.Length > 0; }
        }

        public bool HasChannels
        {
            get
            {
                if (!Connected)
                {
                    return false;
                }
                // Any entry whose Mode is not Exclusively counts as a channel. For example, modes
                // Exclusively and File give true, while two Exclusively entries give false.
                return ConnectionStatus.Any(c => c.Mode != ConnectionBufferMode.Exclusively);
            }
        }

        public string ChannelStatus
        {
            get
            {
                // A disconnected receiver gets the disconnected text first. A connected one gets
                // an empty string if it has a channel, otherwise Resources.GreisCommandsString.
                if (!Connected)
                {
                    return Resources.ReceiverDisconnectedString;
                }

                return HasChannels ? string.Empty : Resources.GreisCommandsString;
            }
        }

        public bool SingleChannel
        {
            // Exactly one entry. Zero entries or several give false.
            get { return _connectionStatus.Length == 1; }
        }
        public bool SingleFileBusyChannel
        {
            get
            {
                if (!SingleChannel)
                {
                    return false;
                }
                // With one entry, this is true only when that entry's Mode is File.
                return ConnectionStatus.Any(c => c.Mode == ConnectionBufferMode.File);
            }
        }

        public ReceiverState State
        {
            get { return _state; }
            set
            {
                _state = value;
            }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string UpTime
        {
            get { return _upTime; }
            set { _upTime = value; }
        }

        public string FileA
        {
            get { return _fileA; }
            set { _fileA = value; }
        }

        public string FileB
        {
            get { return _fileB; }
            set { _fileB = value; }
        }

        public string MemUsed
        {
            get { return _memUsed; }
            set { _memUsed = value; }
        }

        public string MemTot
        {
            get { return _memTot; }
            set { _memTot = value; }
        }

        public string Cpu
        {
            get { return _cpu; }
            set { _cpu = value; }
        }

        public string CurMem
        {
            get { return _curMem; }
            set { _curMem = value; }
        }

        public int FileCount
        {
            get { return _fileCount; }
            set { _fileCount = value; }
        }

        /// <summary>
        /// Assigning a new array changes every derived connection property at once, since none of
        /// them is stored.
        /// </summary>
        public ConnectionStatus[] ConnectionStatus
        {
            get { return _connectionStatus; }
            set { _connectionStatus = value; }
        }
    }
}
