namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Averages of one signal over the satellites of an epoch: signal to noise, elevation, signal
    /// to noise loss, and the number of satellites.
    /// </summary>
    public class EpochSignalSummary
    {
        public double av_sn { get; set; }
        public double av_el { get; set; }
        public double av_sn_loss { get; set; }
        public double sat_count { get; set; }
    }
}
