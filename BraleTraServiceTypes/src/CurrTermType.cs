using System;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Connection kind currently in use. The enum is [Serializable], so renaming or reordering
    /// members changes the stored names and numbers.
    /// </summary>
    [Serializable]
    [LocalizationDescription("Current Port Type")]
    public enum CurrTermType
    {
        tcpcl,
        tcp,
        serial,
        usb,
        can,
        uhf,
        remote
    }

    /// <summary>
    /// Outcome of decoding a frame; the numbers are given explicitly so they stay stable if members
    /// are reordered.
    /// </summary>
    [Serializable]
    [LocalizationDescription("Decoder code")]
    public enum DecoderDataCode
    {
        /// <summary>
        /// Декодер не проверял кадр.
        /// </summary>
        NotDecoded = 0,

        /// <summary>
        /// Декодер не распознал кадр.
        /// </summary>
        Refused = 1,

        /// <summary>
        /// Декодер отлавил ошибку в кадре.
        /// </summary>
        ReEr = 2,

        /// <summary>
        /// Декодер декодировал кадр в формате telneren.
        /// </summary>
        Telneren = 3,

        /// <summary>
        /// Декодер декодировал кадр в формате nmea.
        /// </summary>
        Nmea = 4,

        /// <summary>
        /// Декодер декодировал кадр в формате rtcm.
        /// </summary>
        Rtcm = 5,

        /// <summary>
        /// Пытается декодировать во вложенном пакете.
        /// </summary>
        Wrap = 6
    }

    /// <summary>
    /// The members up to CASTER_GGA_ERR take their numbers in order, so adding one among them
    /// shifts the numbers of all the members after it; the codes from ConnectionTimeout on are
    /// explicit.
    /// </summary>
    [Serializable]
    [LocalizationDescription("Event Code")]
    public enum EventCode
    {
        None,
        Aborted,
        Error,
        Terminate,
        Info,
        Empty,
        Ready,
        Uploading,
        Initializing,
        Idle,
        Collecting,
        Completed,
        Warning,
        Ok,
        Loading,
        /// <summary>
        /// Display text for these members is looked up by resource key; the key has to exist in
        /// Resources.
        /// </summary>
        [LocalizedEnum("Connecting", NameResourceType = typeof(LocalResources.Properties.Resources))]  Connecting,
        [LocalizedEnum("ConfiguringString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Configuring,
        [LocalizedEnum("PairingProcessString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Pairing,
        [LocalizedEnum("UnpairingProcessString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Unpairing,
        [LocalizedEnum("PairedString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Paired,
        [LocalizedEnum("UnpairedString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Unpaired,
        [LocalizedEnum("ModemResetingString", NameResourceType = typeof(LocalResources.Properties.Resources))]  Reseting,
        NotSupported,
        Gga,
        Stop,
        ProgressStart,
        ProgressInfo,
        Spectrum,
        Connected,
        NotConnected,
        ContentLoadingOk,
        DataLoadedFromFile,
        NTR_RTCM_MSG_CORRUPTED,
        CASTER_CASTER_GGA_UPDATE,
        CASTER_GGA_ERR,
        /// <summary>
        /// Values are explicit from 62722. A member inserted without a value takes the previous value
        /// plus one and collides with the next code.
        /// </summary>
        ConnectionTimeout = 62722,
        CasterTimeout = 62723,
        BaseStopped = 62724,
        RoverStopped = 62725,
        ReceiverConnected = 62726,
        ModemConnected = 62727,
        ModemError = 62728,
        ModemNotPaired = 62729
    }

    [Serializable]
    [LocalizationDescription("Exclusive Mode")]
    public enum ExclusiveMode
    {
        /// <summary>
        /// An empty display name for None.
        /// </summary>
        [LocalizedEnum("")] None,
        [LocalizedEnum("JMT")] Jmt,
        [LocalizedEnum("GreisCommandsString", NameResourceType = typeof(LocalResources.Properties.Resources))] Manual, //"GreisCommandsString"
        [LocalizedEnum("RealtimeLogging", NameResourceType = typeof(LocalResources.Properties.Resources))]RtLog, //"RealtimeLogging"
    }

    [Serializable]
    [LocalizationDescription("File Type")]
    public enum FileType
    {
        Receiver,
        Cache,
        Proccesed
    }

    /// <summary>
    /// Single-letter members; their meaning is not stated in this code.
    /// </summary>
    [Serializable]
    [LocalizationDescription("Device Type")]
    public enum DeviceType
    {
        B,
        G,
        U,
        W,
        C,
        M
    }

    /// <summary>
    /// The order here does not follow the model constants in Constants; Tr2 and the later members
    /// were placed after Unknown, so the numbers are implicit and depend on this order.
    /// </summary>
    [Serializable]
    [LocalizationDescription("Gnss Model")]
    public enum GnssModel
    {
        Tr1,
        Tr4,
        Sigma,
        JLink,
        Alpha,
        Alpha2,
        GisMo,
        Delta,
        TrVs,
        TrNt,
        Oem,
        Unknown,
        Tr2,
        TrLs,
        TrLs2,
        Tr1M,
        NetRS,
        Net05,
        SC600,
        SC800,
        MARLIN,
        SKIF,
        oemV3S,
        oemV3Solar,
        oemSEPTENTRIOV3S,
        oemSEPTENTRIOV3SSOLAR
    }
}
