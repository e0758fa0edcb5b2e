using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Part of a running radio spectrum of a receiver's modem, sent to the client that started it.
    /// </summary>
    [DataContract]
    public class ModemSpectrumUpdate
    {
    }
}
