using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The hub's e-mail notification settings: while enabled, the hub mails the system log's
    /// records of the level and above from the sender to the recipients, through the SMTP server
    /// (address, port, SSL/TLS, login and password when it asks for one).
    /// </summary>
    [DataContract]
    public class NotifSettings
    {
        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public LogRecordType NotifLevel { get; set; }

        [DataMember]
        public string ServAddr { get; set; }

        [DataMember]
        public int ServPort { get; set; }

        [DataMember]
        public bool SslTls { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string SenderEmail { get; set; }

        [DataMember]
        public string ReceiveEmail1 { get; set; }

        [DataMember]
        public string ReceiveEmail2 { get; set; }

        [DataMember]
        public string ReceiveEmail3 { get; set; }

        [DataMember]
        public string ReceiveEmail4 { get; set; }
    }
}
