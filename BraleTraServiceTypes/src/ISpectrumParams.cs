namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Parameters of a running spectrum (SpectrumParams for a receiver, RadioParams for its modem).
    /// </summary>
    public interface ISpectrumParams
    {
    }
}
