namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A modem's radio spectrum as saved to its JSON cache file; LastSpectrum is the last one
    /// measured.
    /// </summary>
    public class ReceiverRadioSpectrum : ReceiverSpectrumBase
    {
        public SpectrumPoint[] LastSpectrum { get; set; }
        public SpectrumPoint[] Spectrums { get; set; }
    }
}
