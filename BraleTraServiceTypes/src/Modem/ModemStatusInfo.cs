using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Modem
{
    /// <summary>
    /// A modem's state and its open connections. The id is named UUID here, uuid in
    /// ModemStaticInfo.
    /// </summary>
    [DataContract]
    public class ModemStatusInfo
    {
        [DataMember]
        public UUID UUID { get; set; }

        [DataMember]
        public bool Connected { get; set; }

        [DataMember]
        public ConnectionStatus[] ConnectionStatus { get; set; } = new ConnectionStatus[0];
    }
}
