namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A modem's radio spectrum parameters (JSON): the lowest frequency, the step between points
    /// and the number of the last point of a scan.
    /// </summary>
    public class RadioParams : ISpectrumParams
    {
        public double MinFreq { get; set; }
        public double Step { get; set; }
        public int LastNum { get; set; }
    }
}
