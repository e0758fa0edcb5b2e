using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Helpers
{
    /// <summary>
    /// A base a rover can take its corrections from, with the sets the base sends.
    /// </summary>
    [DataContract]
    public class BaseStationInfo
    {
        [DataMember]
        public UUID Uuid { get; set; }

        [DataMember]
        public BaseCorrectionSet[] EnabledBaseCorrections { get; set; }

        [DataMember]
        public BaseCorrectionSetFreq[] EnabledBaseCorrectionsFreq { get; set; }
    }
}
