using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Messages
{
    /// <summary>
    /// A message a subscription asks the receiver for.
    /// </summary>
    [DataContract]
    public class MessageSpecification
    {
    }
}
