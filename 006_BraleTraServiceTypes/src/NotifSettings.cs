using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// The hub's e-mail notification settings.
    /// </summary>
    [DataContract]
    public class NotifSettings
    {
    }
}
