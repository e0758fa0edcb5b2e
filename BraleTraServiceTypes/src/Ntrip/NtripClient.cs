/*
 * Defines the NTRIP types that travel with the service: login credentials, a parsed GGA position
 * sentence, per-account usage counts, and a client session, both as a plain update message and as
 * a notifying object for display. NmeaGgaParser.Parse splits one GGA sentence on commas and fills
 * each field it finds. It reads latitude and longitude again from the whole sentence with regular
 * expressions and turns them into signed decimal degrees. NtripClientUpdate and NtripClient keep
 * their changing values in private data-member fields, and NtripClient raises change notifications
 * from some of its setters.
 */
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using LocalResources.Properties;

namespace BraleTra.ServiceTypes.Ntrip
{
    /// <summary>
    /// Credentials compared by value: two instances are equal when both Login and Password are
    /// equal strings. ToString joins them as "login:password", so Login "rover" and Password "pw"
    /// give "rover:pw".
    /// </summary>
    public class NtripAuth
    {
        public string Login { get; set; }
        public string Password { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", Login, Password);
        }

        #region Equals and GetHashCode implementation
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type must be NtripAuth, so an instance of a derived type never equals one,
            // even with the same login and password.
            return obj.GetType() == typeof (NtripAuth) && Equals((NtripAuth) obj);
        }

        public bool Equals(NtripAuth other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Login, Login) && Equals(other.Password, Password);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null parts hash as 0. Multiplying the Login hash by 397 before the XOR makes
                // swapped pairs such as ("a","b") and ("b","a") usually hash differently.
                return ((Login != null ? Login.GetHashCode() : 0) * 397) ^ (Password != null ? Password.GetHashCode() : 0);
            }
        }

        #endregion
    }

    public class NmeaPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// Holds the fields of one GGA sentence. A field that is missing or empty keeps its type's
    /// default, 0 for numbers and '\0' for chars.
    /// </summary>
    public class NmeaGgaParser
    {
        public string Header { get; set; }
        public double Time { get; set; }
        public double Lattitude { get; set; }
        public char LattitudeHemisphere { get; set; }
        public double Longitude { get; set; }
        public char LongitudeHemisphere { get; set; }
        public int PositionFixIndicator { get; set; }
        public int Satelites { get; set; }
        public double Hdop { get; set; }
        public double Altitude { get; set; }
        public char AltitudeMeters { get; set; }
        public double GeoidHeight { get; set; }
        public char GeoidHeightMeters { get; set; }
        public double Age { get; set; } 
        public int Diff { get; set; }
        public string ChecSum { get; set; }

        /// <summary>
        /// True when either hemisphere field was missing or empty, because that char then keeps its
        /// default '\0'. The numeric coordinates themselves are not checked.
        /// </summary>
        public bool Invalid {
            get
            {
                return LattitudeHemisphere == 0 || LongitudeHemisphere == 0;
            }
        }

        /// <summary>
        /// Two digits of degrees, then minutes with a decimal point, then the hemisphere letter
        /// after a comma. The longitude pattern below takes three digits of degrees instead.
        /// </summary>
        private static readonly Regex LatRegEx = new Regex(@"(\d{2})(\d+\.\d+),([N,S])");
        private static readonly Regex LonRegEx = new Regex(@"(\d{3})(\d+\.\d+),([W,E])");

        /// <summary>
        /// Example: "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47" splits into
        /// 15 fields, giving Header "$GPGGA", Time 123519, Satelites 8 and Altitude 545.4. Field 13
        /// is empty, so Age stays 0. Field 14 "*47" becomes ChecSum, and its part before '*' is
        /// empty, so Diff stays 0. A present field that is not a number, or a hemisphere field
        /// longer than one character, makes Parse throw.
        /// </summary>
        public static NmeaGgaParser Parse(string gga)
        {
            var strings = gga.Split(',');
            var result = new NmeaGgaParser
            {
                Header = strings.ToList().FirstOrDefault(),
                ChecSum = strings.ToList().LastOrDefault()
            };
            if(strings.Length > 1 && !string.IsNullOrEmpty(strings[1]))
                result.Time = double.Parse(strings[1], CultureInfo.InvariantCulture);
            // Fields 2 and 4 are only tested for emptiness. The coordinate values come from the
            // first match of each pattern anywhere in the sentence, through ParseCoordinates.
            if (strings.Length > 2 && !string.IsNullOrEmpty(strings[2]))
                result.Lattitude = ParseCoordinates(LatRegEx, gga);
            if (strings.Length > 3 && !string.IsNullOrEmpty(strings[3]))
                result.LattitudeHemisphere = char.Parse(strings[3]);
            if (strings.Length > 4 && !string.IsNullOrEmpty(strings[4]))
                result.Longitude = ParseCoordinates(LonRegEx, gga);
            if (strings.Length > 5 && !string.IsNullOrEmpty(strings[5]))
                result.LongitudeHemisphere = char.Parse(strings[5]);
            if (strings.Length > 6 && !string.IsNullOrEmpty(strings[6]))
                result.PositionFixIndicator = int.Parse(strings[6], CultureInfo.InvariantCulture);
            if (strings.Length > 7 && !string.IsNullOrEmpty(strings[7]))
                result.Satelites = int.Parse(strings[7], CultureInfo.InvariantCulture);
            if (strings.Length > 8 && !string.IsNullOrEmpty(strings[8]))
                result.Hdop = double.Parse(strings[8], CultureInfo.InvariantCulture);
            if (strings.Length > 9 && !string.IsNullOrEmpty(strings[9]))
                result.Altitude = double.Parse(strings[9], CultureInfo.InvariantCulture);
            if (strings.Length > 10 && !string.IsNullOrEmpty(strings[10]))
                result.AltitudeMeters = char.Parse(strings[10]);
            if (strings.Length > 11 && !string.IsNullOrEmpty(strings[11]))
                result.GeoidHeight = double.Parse(strings[11], CultureInfo.InvariantCulture);
            if (strings.Length > 12 && !string.IsNullOrEmpty(strings[12]))
                result.GeoidHeightMeters = char.Parse(strings[12]);
            if (strings.Length > 13 && !string.IsNullOrEmpty(strings[13]))
                result.Age = double.Parse(strings[13], CultureInfo.InvariantCulture);
            // Diff is read from field 14, up to the checksum marker, when that part is non-empty.
            if (strings.Length > 14 && !string.IsNullOrEmpty(strings[14].Split('*')[0]))
                result.Diff = int.Parse(strings[14].Split('*')[0], CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Converts ddmm.mmmm to decimal degrees. "4807.038,N" gives 48 + 7.038 / 60 = 48.1173, and
        /// "01131.000,E" gives 11 + 31 / 60 ≈ 11.5167. An S or W hemisphere makes the result
        /// negative.
        /// </summary>
        private static double ParseCoordinates(Regex regEx, string gga)
        {
            var match = regEx.Match(gga);
            if (match.Groups.Count == 4)
            {
                var coordinate = double.Parse(match.Groups[1].ToString(), CultureInfo.InvariantCulture) +
                               double.Parse(match.Groups[2].ToString(), CultureInfo.InvariantCulture)/60.0;
                var hemisphere = match.Groups[3].ToString();
                if (hemisphere == "N" || hemisphere == "E")
                    return coordinate;
                return -coordinate;
            }
            return 0.0;
        }
    }

    [DataContract]
    public class NtripAccountStatistic
    {
        [DataMember]
        private string _login;

        [DataMember]
        private long _connectionCount;

        [DataMember]
        private double _timeCount;


        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public long ConnectionCount
        {
            get { return _connectionCount; }
            set { _connectionCount = value; }
        }

        public double TimeCount
        {
            get { return _timeCount; }
            set { _timeCount = value; }
        }

        /// <summary>
        /// TimeCount rounded to a whole number and followed by the localized
        /// Resources.MinitesString, so 12.6 gives "13 " followed by that text.
        /// </summary>
        public string TimeMin
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:0} {1}", _timeCount, Resources.MinitesString);
            }
        }
    }

    /// <summary>
    /// Carries the same changing session values as NtripClient, keyed by Uuid, but raises no change
    /// notifications.
    /// </summary>
    [DataContract]
    public class NtripClientUpdate
    {
        [DataMember]
        private UUID _uuid;

        [DataMember]
        private bool _connected;

        [DataMember]
        private double _traffic;

        [DataMember]
        private string _currentMountPoint;

        [DataMember]
        private NmeaPoint _position;

        [DataMember]
        private string _userAgent;

        [DataMember]
        private NmeaSolution _solution;


        public UUID Uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        public double Traffic
        {
            get { return _traffic; }
            set { _traffic = value; }
        }

        public string CurrentMountPoint
        {
            get { return _currentMountPoint; }
            set { _currentMountPoint = value; }
        }

        public NmeaPoint Position
        {
            get { return _position; }
            set {  _position = value; }
        }

        public string UserAgent
        {
            get { return _userAgent; }
            set { _userAgent = value; }
        }

        public NmeaSolution Solution
        {
            get { return _solution; }
            set { _solution = value; }
        }
    }

    /// <summary>
    /// One session of an NTRIP client of the caster: who, which mount point, when, how much data
    /// and where the client is. The values a running session changes notify, so a grid showing
    /// the session follows them.
    /// </summary>
    [DataContract]
    public class NtripClient : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// These values live in private data-member fields, so deserialization fills them without
        /// going through the setters and without raising PropertyChanged.
        /// </summary>
        [DataMember]
        private string _currentMountPoint;
        [DataMember]
        private double _traffic;
        [DataMember]
        private System.DateTime _finished;
        [DataMember]
        private NmeaPoint _position;
        [DataMember]
        private NmeaSolution _solution;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uuid, Login, Connected and Started are auto-properties that raise no notification. A
        /// change of Started therefore refreshes neither StartedString nor TimeString; TimeString
        /// is announced only when Finished changes.
        /// </summary>
        [DataMember]
        public UUID Uuid { get; set; }

        [DataMember]
        public string Login { get; set; }

        [DataMember]
        public bool Connected { get; set; }

        [DataMember]
        public System.DateTime Started { get; set; }

        /// <summary>
        /// MountPoint reads the same field, so one change is announced under both names.
        /// </summary>
        public string CurrentMountPoint
        {
            get { return _currentMountPoint; }
            set { _currentMountPoint = value; RaisePropertyChanged("CurrentMountPoint"); RaisePropertyChanged("MountPoint"); }
        }

        public string MountPoint
        {
            get { return _currentMountPoint; }
        }

        public double Traffic
        {
            get { return _traffic; }
            set { _traffic = value; RaisePropertyChanged("Traffic"); }
        }

        /// <summary>
        /// FinishedString and TimeString are derived from Finished, so they are announced together
        /// with it.
        /// </summary>
        public System.DateTime Finished
        {
            get { return _finished; }
            set { _finished = value; RaisePropertyChanged("Finished"); RaisePropertyChanged("FinishedString"); RaisePropertyChanged("TimeString"); }
        }

        public NmeaPoint Position
        {
            get { return _position; }
            set { _position = value; RaisePropertyChanged("Position"); }
        }

        public NmeaSolution Solution
        {
            get { return _solution; }
            set { _solution = value; RaisePropertyChanged("Solution"); }
        }

        public string StartedString
        {
            get { return Started.ToLocalTime().ToString(CultureInfo.CurrentCulture); }
        }

        public string FinishedString
        {
            get { return Finished.ToLocalTime().ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// How long the session lasted, from Started to Finished.
        /// </summary>
        public string TimeString
        {
            // Example: Started at 10:00:00 and Finished at 11:30:05 on the same day give
            // "0.01:30:05"; the day count is not padded.
            get { return (Finished - Started).ToString(@"d\.hh\:mm\:ss", CultureInfo.CurrentCulture); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
