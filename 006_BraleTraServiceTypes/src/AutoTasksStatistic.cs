using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Files of one receiver processed by automatic tasks over a time period, by outcome.
    /// </summary>
    [DataContract]
    public class AutoTasksStatistic
    {
        [DataMember]
        public string ReceiverId { get; set; }

        [DataMember]
        public string ReceiverName { get; set; }

        [DataMember]
        public int FilesCount { get; set; }

        [DataMember]
        public int Faulted { get; set; }

        [DataMember]
        public int InProgress { get; set; }

        [DataMember]
        public int Finished { get; set; }
    }
}
