using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A correction set with the rate it is sent at.
    /// </summary>
    [DataContract]
    public class BaseCorrectionSetFreq
    {
        [DataMember]
        public BaseCorrectionSet CorrectionSet { get; set; }

        [DataMember]
        public int Freq { get; set; }
    }
}
