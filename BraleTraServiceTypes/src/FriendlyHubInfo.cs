/*
 * Serializable description of a linked hub: its record and hub UUIDs, name, version, connection
 * settings and nesting level, all stored as public fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class FriendlyHubInfo
    {
        [DataMember]
        public UUID recordUuid;
        [DataMember]
        public UUID hubUuid;
        [DataMember]
        public string Name;
        [DataMember]
        public string version;
        [DataMember]
        public Dictionary<string, string> ConnectionSettings;
        /// <summary>
        /// Nothing here requires PublicConnectionSettings to be filled when this flag is true.
        /// </summary>
        [DataMember]
        public bool isPublicConnection;
        [DataMember]
        public Dictionary<string, string> PublicConnectionSettings;
        [DataMember]
        public int nestingLevel;
    }
}
