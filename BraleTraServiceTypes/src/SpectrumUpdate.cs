using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Part of a running spectrum test of a receiver, sent to the client that started it. Code
    /// tells the part: Initializing (Message: SpectrumParams), Collecting (Params: SpectrumParams,
    /// Message: SpectrumValue[]), Info (Message: SpectrumStatistic[]), Completed; any other code
    /// ends the test with Message as its text. The JSON is Utilities' JSON.
    /// </summary>
    [DataContract]
    public class SpectrumUpdate
    {
        [DataMember] public UUID uuid = UUID.Zero;
        [DataMember] public EventCode Code;
        [DataMember] public string Params = string.Empty;
        [DataMember] public string Message = string.Empty;
    }
}
