using System.Globalization;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// One open connection of a receiver: its own id, the id of the connection set it was opened
    /// from (ParentUuid) and the receiver port it talks to.
    /// </summary>
    [DataContract]
    public class ConnectionStatus
    {
        [DataMember]
        public UUID Uuid { get; set; }

        [DataMember]
        public UUID ParentUuid { get; set; }

        [DataMember]
        public string TermPort { get; set; }

        [DataMember]
        public ConnectionBufferMode Mode { get; set; }

        [DataMember]
        public ConnectionInfo Info { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} ({1})", TermPort, Mode);
        }
    }
}
