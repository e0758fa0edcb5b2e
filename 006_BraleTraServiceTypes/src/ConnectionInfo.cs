using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Describes one connection of a receiver.
    /// </summary>
    [DataContract]
    public class ConnectionInfo
    {
    }
}
