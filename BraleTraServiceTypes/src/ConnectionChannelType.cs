namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The channel a connection reaches its receiver through. TCP is 0, so a connection set whose
    /// type is never set (the hub's ten default slots) is a TCP connection. One name per value:
    /// ConnectionWpfWrapper builds one property list per member with Enum.GetValues.
    /// </summary>
    public enum ConnectionChannelType
    {
        TCP,
        Serial,
        USB,
        CAN,
        Remote,
        UDP,
        TCPCL
    }
}
