/*
 * Carries one receiver event as a data contract, with its code, UUID, source module and message
 * text; the text fields start empty rather than null.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
  [DataContract]
  public class ReceiverEventInfo
  {
    [DataMember] public EventCode Code;
    [DataMember] public UUID uuid = UUID.Zero;
    [DataMember] public string Module = string.Empty;
    [DataMember] public string Message = string.Empty;
  }
}
