using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// An antenna of the hub's antenna list.
    /// </summary>
    [DataContract]
    public class Antenna
    {
    }
}
