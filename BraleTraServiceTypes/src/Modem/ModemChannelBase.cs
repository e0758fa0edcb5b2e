namespace BraleTra.ServiceTypes.Modem
{
    /// <summary>
    /// The channel a modem is reached through, as registered with IModems.AddConnection.
    /// </summary>
    public class ModemChannelBase
    {
    }
}
