using System;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A receiver's spectrum test as saved to its JSON cache file.
    /// </summary>
    public class ReceiverSpectrum : ReceiverSpectrumBase
    {
        public string title { get; set; }
        public DateTime date { get; set; }
        public ReceiverSpectrumInfo receiver_info { get; set; }
        public SpectrumCondition Conditions { get; set; }
        public SpectrumData[] Spectrums { get; set; }
    }
}
