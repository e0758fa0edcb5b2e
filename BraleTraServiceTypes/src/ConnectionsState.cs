namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// State of a connection slot, sent with ConnectionsStatusUpdate.
    /// </summary>
    public enum ConnectionsState
    {
        Disconnected,
        Connected
    }
}
