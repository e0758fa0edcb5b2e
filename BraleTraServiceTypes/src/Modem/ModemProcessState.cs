namespace BraleTra.ServiceTypes.Modem
{
    /// <summary>
    /// Implicit values run from Inactive (0) to GetId (10). ProcessState.GetId (10) and
    /// ModemCommands.GetId (28) differ, so do not convert between these enums by number.
    /// </summary>
    public enum ProcessState
    {
        Inactive,
        Ready,
        WaitingAnswer,
        GetAnswer,
        Error,
        BltReady,
        StatusOff,         ///< Статус выключен
        StatusScan,     ///< Идёт сканирование частот
        StatusDetect,   ///< Отладочный вывод пакетов
        GetParams,      ///< Получить параметры модема
        GetId
    }

    /// <summary>
    /// CmdOff is 0, so an unset command reads as CmdOff; the last value, SetMode, is 36.
    /// </summary>
    public enum ModemCommands
    {
        CmdOff,

        CmdOn,         ///< on
        Info,
        Ownaddr,       ///< ownaddr
        Dstaddr,       ///< dstaddr
        DstaddrOff,    ///< dstaddr off
        MasterOn,      ///< master on
        MasterOff,      ///< master off
        Route,         ///< route
        RouteOff,      ///< route off
        BtOn,          ///< btconnect on
        BtOff,         ///< btconnect off
        Reset,         ///< reset
        Timeout,        ///< принять тайм-аут
        GetData,        ///< получить данные
        GetCallEnd,     ///< получить флаг окончания приема
        GetError,       ///< получить код ошибки
        BtYes,
        Save,
        BtPin,
        WaitDone,
        DPortDataArxOn,
        DPortDataArxOff,
        DPortDataAtxOn,
        DPortDataAtxOff,
        CheckBlt,
        CheckStatus,
        GetRe,
        GetId,
        GetPort,
        CheckMode,
        WaitOff,
        SetModeOff,
        StateScan,
        GetModemParams,
        SetModeScan,
        SetMode
    }
}
