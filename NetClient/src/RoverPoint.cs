using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace NetClient
{
    /// <summary>
    /// A rover on the map: an NTRIP client of the caster at the position of its last GGA sentence
    /// (X the longitude, Y the latitude, as GeoPoint.Point).
    /// </summary>
    public class RoverPoint : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private Point _point;

        private readonly List<string> _track = new List<string>();

        public string Login { get; set; }

        /// <summary>
        /// The GGA sentences the rover sent, one for each position in the order they came.
        /// </summary>
        public List<string> Track
        {
            get { return _track; }
        }

        public Point Point
        {
            get { return _point; }
            set
            {
                _point = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Point"));
            }
        }
    }
}
