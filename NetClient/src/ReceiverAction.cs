namespace NetClient
{
    /// <summary>
    /// What the user last started on a receiver from its toolbar or views.
    /// </summary>
    public enum ReceiverAction
    {
        NoAction,
        ChangeParam,
        ClearNVRam,
        InitPar,
        Reset,
        ResetRtk,
        ParamInfo,
        OptionsInfo,
        ReceiverInfo,
        UpdateFirmWareWeb,
        RA_LOADOPTIONS,
        RA_CLEARNVRAM
    }
}
