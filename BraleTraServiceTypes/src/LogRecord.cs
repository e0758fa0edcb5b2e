using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// An entry of the hub's system or user log.
    /// </summary>
    [DataContract]
    public class LogRecord
    {
        [DataMember]
        public UUID uuid { get; set; }

        [DataMember]
        public string AuthorName { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public DateTime CreateTime { get; set; }

        [DataMember]
        public DateTime ModifTime { get; set; }
    }
}
