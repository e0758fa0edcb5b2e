/*
 * Serializable start and finish pair; nothing here checks that Finish comes after Start.
 */
using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class TimePeriod
    {
        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime Finish { get; set; }
    }
}
