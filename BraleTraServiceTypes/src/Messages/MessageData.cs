using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Messages
{
    /// <summary>
    /// One message as the receiver sent it: its two-character id and its bytes.
    /// </summary>
    [DataContract]
    public class MessageData
    {
        [DataMember]
        public string MessageId { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
