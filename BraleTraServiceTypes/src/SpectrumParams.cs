namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A receiver's spectrum parameters (JSON): the bands measured, a band listed twice being
    /// measured over a wide range; the lowest frequency of each band; the number of the last point.
    /// </summary>
    public class SpectrumParams : ISpectrumParams
    {
        public string[] Bands { get; set; }
        public double[] MinFreq { get; set; }
        public int LastNum { get; set; }
    }
}
