/*
 * Describes one hub as a data contract: its identifier, name and version, whether it accepts
 * public connections, and string settings for those connections.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class HubInfo
    {
        [DataMember]
        public UUID uuid;

        [DataMember]
        public string Name;

        [DataMember]
        public string version;

        [DataMember]
        public bool isPublicConnection;

        [DataMember]
        public Dictionary<string, string> PublicConnectionSettings;
    }
}
