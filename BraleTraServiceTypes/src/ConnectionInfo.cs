using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Describes one connection of a receiver: the name of the connection set it was opened from
    /// (its channel type when the set has no name).
    /// </summary>
    [DataContract]
    public class ConnectionInfo
    {
        [DataMember]
        public string Name { get; set; }
    }
}
