using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Ntrip
{
    /// <summary>
    /// An event of the hub's NTRIP caster.
    /// </summary>
    [DataContract]
    public class CasterEventInfo
    {
        [DataMember]
        public EventCode Code { get; set; }
    }
}
