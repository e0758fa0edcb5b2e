/*
 * Two serializable reply shapes that each bundle a receiver's static and status information and
 * differ only in their third member: a ConnectionStatus in one, a ConnectionInfo in the other.
 */
namespace BraleTra.ServiceTypes
{
    [System.Runtime.Serialization.DataContract]
    public class ForcedConnectionReply
    {
        [System.Runtime.Serialization.DataMember]
        public ReceiverStaticInfo ReceiverStaticInfo;
        /// <summary>
        /// ReceiverStatusInfo is a class, so this field stays null until the sender assigns it.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ReceiverStatusInfo ReceiverStatusInfo;
        [System.Runtime.Serialization.DataMember]
        public ConnectionStatus ConnectionStatus;
    }

    [System.Runtime.Serialization.DataContract]
    public class ForcedFtpConnectionReply
    {
        [System.Runtime.Serialization.DataMember]
        public ReceiverStaticInfo ReceiverStaticInfo;
        [System.Runtime.Serialization.DataMember]
        public ReceiverStatusInfo ReceiverStatusInfo;
        [System.Runtime.Serialization.DataMember]
        public ConnectionInfo ConnectionInfo;
    }
}
