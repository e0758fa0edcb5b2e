using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A receiver's position: latitude and longitude in decimal degrees, altitude as the receiver
    /// prints it (invariant culture).
    /// </summary>
    [DataContract]
    public class GeoPoint
    {
        [DataMember]
        public double LatDouble { get; set; }

        [DataMember]
        public double LonDouble { get; set; }

        [DataMember]
        public string Alt { get; set; }

        /// <summary>
        /// The position as a map point: X is the longitude, Y the latitude.
        /// </summary>
        public System.Windows.Point Point
        {
            get { return new System.Windows.Point(LonDouble, LatDouble); }
        }
    }
}
