using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Conditions a receiver's spectrum was taken under: the number of averaged measurements and
    /// the sampling frequency (0 until the receiver reports one).
    /// </summary>
    [DataContract]
    public class SpectrumCondition
    {
        [DataMember]
        public int n_aver { get; set; }

        [DataMember]
        public double asiq_freq { get; set; }

        public SpectrumCondition Copy()
        {
            return (SpectrumCondition)MemberwiseClone();
        }
    }
}
