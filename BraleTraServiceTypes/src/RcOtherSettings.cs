using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Receiver settings kept by the hub beside the user, site and base/rover settings.
    /// </summary>
    [DataContract]
    public class RcOtherSettings
    {
    }
}
