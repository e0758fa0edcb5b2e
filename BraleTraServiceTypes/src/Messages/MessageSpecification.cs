using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Messages
{
    /// <summary>
    /// A message a subscription asks the receiver for: its two-character id (as MessageData's) and
    /// the seconds between two of them.
    /// </summary>
    [DataContract]
    public class MessageSpecification
    {
        [DataMember]
        public string MessageId { get; set; }

        [DataMember]
        public double Rate { get; set; }
    }
}
