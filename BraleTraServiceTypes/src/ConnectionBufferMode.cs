namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// How a connection's channel is shared. Normal (0) is a channel open to every client;
    /// Exclusively is locked by one client, File is busy with a file transfer.
    /// </summary>
    public enum ConnectionBufferMode
    {
        Normal,
        Exclusively,
        File,
        BufferModeRx2SpRdInsteadRd4
    }
}
