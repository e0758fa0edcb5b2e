using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Part of a running radio spectrum of a receiver's modem, sent to the client that started it;
    /// the parts are those of SpectrumUpdate, with RadioParams for the parameters and SpectrumValue
    /// holding one level (Spect[0]) per point.
    /// </summary>
    [DataContract]
    public class ModemSpectrumUpdate
    {
        [DataMember] public UUID uuid = UUID.Zero;
        [DataMember] public EventCode Code;
        [DataMember] public string Params = string.Empty;
        [DataMember] public string Message = string.Empty;
    }
}
