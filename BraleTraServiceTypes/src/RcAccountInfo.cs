using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// An account a receiver dialing in to the hub logs in with.
    /// </summary>
    [DataContract]
    public class RcAccountInfo
    {
        [DataMember]
        public UUID uuid { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
    }
}
