using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Files of one receiver processed by automatic tasks over a time period, by outcome.
    /// </summary>
    [DataContract]
    public class AutoTasksStatistic
    {
        /// <summary>
        /// The receiver by name and ID, the first column: the statistics grid shows it in place of
        /// ReceiverId and ReceiverName, which it shows only in the Excel export.
        /// </summary>
        public string Receiver
        {
            get { return ReceiverName + " (" + ReceiverId + ")"; }
        }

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
