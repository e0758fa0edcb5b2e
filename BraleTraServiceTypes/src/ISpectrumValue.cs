namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// One measured point of a running spectrum.
    /// </summary>
    public interface ISpectrumValue
    {
    }
}
