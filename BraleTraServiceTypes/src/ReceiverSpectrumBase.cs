namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A spectrum saved to or loaded from a cache file: a receiver's (ReceiverSpectrum) or its
    /// modem's (ReceiverRadioSpectrum).
    /// </summary>
    public class ReceiverSpectrumBase
    {
    }
}
