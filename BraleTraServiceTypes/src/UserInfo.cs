using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A user of the hub and the access the user logs in with.
    /// </summary>
    [DataContract]
    public class UserInfo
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

        [DataMember]
        public UserAccess Access { get; set; }
    }
}
