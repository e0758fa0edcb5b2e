using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Part of a running spectrum test of a receiver, sent to the client that started it.
    /// </summary>
    [DataContract]
    public class SpectrumUpdate
    {
    }
}
