namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// One point of a spectrum: its number from the band's lowest frequency, the level and the
    /// AGC minimum at it.
    /// </summary>
    public class SpectrumPoint
    {
        public int Number { get; set; }
        public double Spec { get; set; }
        public double AgsMin { get; set; }
    }
}
