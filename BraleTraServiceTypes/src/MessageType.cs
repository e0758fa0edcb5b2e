using LocalResources;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Telneren is 0, so an unset OutputMessages reads as Telneren.
    /// </summary>
    public enum OutputMessages
    {
        Telneren,
        Rtcm3,
        None
    }
}

namespace BraleTra.ServiceTypes.Messages
{
    /// <summary>
    /// Values run in reading order across both rows: telneren 0, cmr 3, nmea 4, gbas 7.
    /// </summary>
    public enum MessageType
    {
        telneren, rtcm, rtcm3, cmr,
        nmea, misc, binex, gbas
    }

    /// <summary>
    /// RTCM2 comes after the specific 2.x versions, so its value is 3, not 0. Inserting a format
    /// anywhere renumbers every later member, up to Telneren at 14. Renaming a member also changes the
    /// name its resource key is attached to.
    /// </summary>
    public enum NtripMessageFormat
    {
        [LocalizedEnum("RTCM 2.0", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCM20,
        [LocalizedEnum("RTCM 2.1", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCM21,
        [LocalizedEnum("RTCM 2.3", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCM23,
        [LocalizedEnum("RTCM 2", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCM2,
        [LocalizedEnum("RTCM 3", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCM3,
        [LocalizedEnum("RTCM SAPOS", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RTCMSapos,
        [LocalizedEnum("CMR", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Cmr,
        [LocalizedEnum("CMR+", NameResourceType = typeof(LocalResources.Properties.Resources))]
        CmrPlus,
        [LocalizedEnum("SAPOS-AdV", NameResourceType = typeof(LocalResources.Properties.Resources))]
        SaposAdV,
        [LocalizedEnum("RTCA", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Rtca,
        [LocalizedEnum("RAW", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Raw,
        [LocalizedEnum("RINEX", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Rinex,
        [LocalizedEnum("SP3", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Sp3,
        [LocalizedEnum("BINEX", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Binex,
        [LocalizedEnum("TELNEREN", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Telneren
    }
}
