using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The hub's connection slots and the ports it can open.
    /// </summary>
    [DataContract]
    public class ConnectionParams
    {
        [DataMember]
        public ConnectionSet[] ConnectionSet { get; set; }

        [DataMember]
        public string[] SerialPorts { get; set; }

        [DataMember]
        public string[] UsbPorts { get; set; }

        [DataMember]
        public string[] CanPorts { get; set; }

        [DataMember]
        public RemotePort[] RemotePorts { get; set; }
    }
}
