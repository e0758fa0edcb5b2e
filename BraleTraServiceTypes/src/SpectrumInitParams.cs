using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// How a spectrum test runs: n_aver measurements are combined by the m_aver mode.
    /// </summary>
    [DataContract]
    public class SpectrumInitParams
    {
        [DataMember]
        public int n_aver { get; set; }

        [DataMember]
        public SpectrumMode m_aver { get; set; }
    }
}
