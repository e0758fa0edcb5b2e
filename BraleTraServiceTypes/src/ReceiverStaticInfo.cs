using System;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// What does not change while a receiver stays connected: its id, name and identity.
    /// </summary>
    [DataContract]
    public class ReceiverStaticInfo
    {
        public ReceiverStaticInfo()
        {
            RcSettings = new RcSettings();
        }

        [DataMember]
        public UUID uuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public RcSettings RcSettings { get; set; }

        /// <summary>
        /// Cartesian position "x,y,z", as EpochInfo.CartesianPoint.
        /// </summary>
        [DataMember]
        public string CartesianPoint { get; set; }

        /// <summary>
        /// True when the model the receiver reports is the given model's name, ignoring case.
        /// </summary>
        public bool IsModel(GnssModel model)
        {
            return string.Equals(RcSettings.Model, model.ToString(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
