namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The receiver a spectrum was taken on, and the state of its devices then.
    /// </summary>
    public class ReceiverSpectrumInfo
    {
        public ReceiverSpectrumInfo()
        {
        }

        public ReceiverSpectrumInfo(ReceiverStaticInfo staticInfo)
        {
            static_info = staticInfo;
        }

        public ReceiverStaticInfo static_info { get; set; }
        public Device[] devices { get; set; }
    }
}
