/*
 * Data contract for a modem's fixed identity strings and its UUID; each property is a DataMember
 * with no Name set, so renaming one also renames it on the wire.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes.Modem
{
    /// <summary>
    /// A modem's identity as it reports it.
    /// </summary>
    [DataContract]
    public class ModemStaticInfo
    {
        [DataMember]
        public UUID uuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string SerialNum { get; set; }

        [DataMember]
        public string HardwareVer { get; set; }

        [DataMember]
        public string SoftwareVer { get; set; }

        [DataMember]
        public string BootLoaderVer { get; set; }
    }
}
