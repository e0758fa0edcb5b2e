using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A file on a receiver or in the hub's cache: name, size, time, the log ports (A, B) that
    /// write it now, and its processing state.
    /// </summary>
    [DataContract]
    public class FileElement
    {
        [DataMember]
        public UUID Uuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public DateTime Modified { get; set; }

        [DataMember]
        public bool IsRecA { get; set; }

        [DataMember]
        public bool IsRecB { get; set; }

        [DataMember]
        public char Port { get; set; }

        [DataMember]
        public TelnerenFileState State { get; set; }
    }
}
