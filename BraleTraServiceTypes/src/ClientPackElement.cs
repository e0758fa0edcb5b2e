using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// One GREIS command of a ClientDataPacket and its reply. The client fills inputValue (the
    /// command line), Service, isList (the reply is a list), Attempts, and Control and userComment,
    /// which come back unchanged so that the caller can tell the replies apart. The hub fills
    /// ErrCode, OutValue (the reply's value), OutRaw (the reply as received) and ErrData (the text
    /// of a system error).
    /// </summary>
    [DataContract]
    public class ClientPackElement
    {
        [DataMember]
        public PackElementService Service { get; set; }

        [DataMember]
        public string inputValue { get; set; }

        [DataMember]
        public string Control { get; set; }

        [DataMember]
        public string userComment { get; set; }

        [DataMember]
        public bool isList { get; set; }

        [DataMember]
        public int Attempts { get; set; }

        [DataMember]
        public PackElementErrCode ErrCode { get; set; }

        [DataMember]
        public string OutValue { get; set; }

        [DataMember]
        public string OutRaw { get; set; }

        [DataMember]
        public string ErrData { get; set; }
    }
}
