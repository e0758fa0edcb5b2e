namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Statistic of a band's spectrum.
    /// </summary>
    public class SpectrumStatistic
    {
        public double AgcOffset { get; set; }
    }
}
