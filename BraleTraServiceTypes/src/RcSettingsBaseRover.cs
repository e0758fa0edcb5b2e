using System.Runtime.Serialization;
using BraleTra.ServiceTypes.Helpers;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Base or rover role of a receiver: as a base, its name, country and the correction sets it
    /// sends; as a rover, the set it takes and the base it takes it from.
    /// </summary>
    [DataContract]
    public class RcSettingsBaseRover
    {
        [DataMember]
        public bool IsBase { get; set; }

        [DataMember]
        public string BaseName { get; set; }

        /// <summary>
        /// Three-letter ISO region code.
        /// </summary>
        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public BaseStationInfo[] Bases { get; set; }

        [DataMember]
        public BaseCorrectionSet[] EnabledBaseCorrections { get; set; }

        [DataMember]
        public BaseCorrectionSetFreq[] EnabledBaseCorrectionsFreq { get; set; }

        [DataMember]
        public BaseCorrectionSet RoverCorrectionSet { get; set; }

        [DataMember]
        public BaseCorrectionSetFreq RoverCorrectionSetFreq { get; set; }

        [DataMember]
        public UUID RoverGetFromBase { get; set; }
    }
}
