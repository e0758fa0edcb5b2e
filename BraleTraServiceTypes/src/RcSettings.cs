/*
 * Data contract for a receiver's reported identity, hardware fields, vendor and position, sent to
 * and from the hub as one object.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A receiver's identity as it reports it (see StandardGreisPacket) and its position.
    /// </summary>
    [DataContract]
    public class RcSettings
    {
        public RcSettings()
        {
            // DataContractSerializer does not run constructors, so this default GeoPoint exists
            // only for objects created locally; a received RcSettings holds whatever GeoPoint the
            // sender sent, which may be null.
            GeoPoint = new GeoPoint();
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string BoardVer { get; set; }

        [DataMember]
        public string FWVersion { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public int Hw { get; set; }

        [DataMember]
        public Vendor Vendor { get; set; }

        [DataMember]
        public string Serial { get; set; }

        [DataMember]
        public string Revision { get; set; }

        [DataMember]
        public string BoardName { get; set; }

        [DataMember]
        public GeoPoint GeoPoint { get; set; }
    }
}
