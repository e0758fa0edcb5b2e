/*
 * Serializable reply carrying a stream UUID and a trace UUID as public fields.
 */
using System.Runtime.Serialization;

using BraleTra.ServiceTypes;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class StreamReply
    {
        [DataMember] public UUID streamUUID;
        [DataMember] public UUID traceUUID;
    }
}
