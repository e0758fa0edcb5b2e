using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Messages
{
    /// <summary>
    /// The messages of one epoch that a receiver sent to a subscription (ReceiverMessagesSubscribe
    /// returns the Subscriber id).
    /// </summary>
    [DataContract]
    public class EpochData
    {
        [DataMember]
        public UUID Subscriber { get; set; }

        [DataMember]
        public MessageData[] Messages { get; set; }
    }
}
