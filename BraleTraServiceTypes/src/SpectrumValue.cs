namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// One point of a spectrum (JSON): its number, and the level and the AGC minimum of each band
    /// in the order of SpectrumParams.Bands.
    /// </summary>
    public class SpectrumValue : ISpectrumValue
    {
        public int Num { get; set; }
        public double[] Spect { get; set; }
        public double[] MinAgc { get; set; }
    }
}
