/*
 * Carries a hub's uuid, assembly name, license and serial strings, four separate version-part
 * strings, its settings and its incoming TCP addresses as one data contract. Most members are
 * public fields. The last two are private fields reached through properties, so the serializer
 * writes them under the private field names. No member has an initializer, so a new instance holds
 * null in each reference member until it is assigned.
 */
namespace BraleTra.ServiceTypes
{
    [System.Runtime.Serialization.DataContract]
    public class HubParams
    {
        [System.Runtime.Serialization.DataMember]
        public UUID uuid;
        [System.Runtime.Serialization.DataMember]
        public string AssemblyName;
        [System.Runtime.Serialization.DataMember]
        public string LicUser;
        [System.Runtime.Serialization.DataMember]
        public string LicCompany;
        [System.Runtime.Serialization.DataMember]
        public string SerNum;
        [System.Runtime.Serialization.DataMember]
        public string VerMaj;
        [System.Runtime.Serialization.DataMember]
        public string VerMin;
        [System.Runtime.Serialization.DataMember]
        public string VerBuild;
        [System.Runtime.Serialization.DataMember]
        public string VerRevision;
        [System.Runtime.Serialization.DataMember]
        private string[] _tcpIncomingAddresses;
        [System.Runtime.Serialization.DataMember]
        private HubSettings _hubSettings;

        public HubSettings HubSettings
        {
            get { return _hubSettings; }
            set { _hubSettings = value; }
        }

        /// <summary>
        /// The getter hands out the stored array itself, so a caller that edits its elements
        /// changes this object's addresses.
        /// </summary>
        public string[] TcpIncomingAddresses
        {
            get { return _tcpIncomingAddresses; }
            set { _tcpIncomingAddresses = value; }
        }
    }
}
