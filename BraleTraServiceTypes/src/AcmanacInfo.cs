namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A satellite the receiver holds an almanac for; freq is the GLONASS frequency channel (0 for
    /// GPS).
    /// </summary>
    public class AcmanacInfo
    {
        public SatSystem system;
        public int sv;
        public int freq;
    }
}
