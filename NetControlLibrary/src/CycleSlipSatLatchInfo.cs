namespace NetControlLibrary
{
    /// <summary>
    /// What one satellite's signal showed in the last epoch that reported it: its slip counter,
    /// which the receiver raises at each cycle slip.
    /// </summary>
    public class CycleSlipSatLatchInfo
    {
        public int SlipCount { get; set; }
    }
}
