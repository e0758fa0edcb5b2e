using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A file being processed by tasks, and the receiver it came from.
    /// </summary>
    [DataContract]
    public class GroupTaskInfo
    {
        [DataMember]
        public FileElement FileInfo { get; set; }

        [DataMember]
        public string ReceiverId { get; set; }

        [DataMember]
        public string ReceiverName { get; set; }
    }
}
