using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Ntrip
{
    /// <summary>
    /// An event of the hub's NTRIP caster: for a client's position (CASTER_CASTER_GGA_UPDATE) the
    /// Message is the client's GGA sentence.
    /// </summary>
    [DataContract]
    public class CasterEventInfo
    {
        [DataMember]
        public EventCode Code { get; set; }

        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
