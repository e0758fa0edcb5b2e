/*
 * Holds one receiver epoch as a data-contract object: position, velocity, error estimates,
 * receiver time and clock data, plus link, satellite and orientation records. The coordinates are
 * kept as doubles and the other values as strings. The string position views (Lat, DecLat, Lon,
 * DecLon, Position, FullPosition) return an empty string unless Pg is true. The per-constellation
 * views rebuild a filtered list from Satellites on every read, and the count and signal-average
 * properties are built on those lists. GetAverage picks a constellation helper, which maps a
 * Signal to one of the SatInfo Sn slots and averages the non-empty values in that slot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Data-contract serialization writes only the members marked [DataMember], and here those are
    /// mostly private backing fields. Each serialized name comes from the field name, so renaming a
    /// field such as _alt changes the wire contract even though the public property stays the same.
    /// </summary>
    [DataContract]
    public class EpochInfo
    {
        #region Data

        [DataMember]
        public UUID RcUUID;
        /// <summary>
        /// Gate for the position text views: when false, Lat, DecLat, Lon, DecLon, Position and
        /// FullPosition all return an empty string. The raw DecLatDouble and DecLonDouble values
        /// and Alt are still readable.
        /// </summary>
        [DataMember]
        public bool Pg;
        /// <summary>
        /// Serialized by field name; the public DecLatDouble property only wraps it.
        /// </summary>
        [DataMember]
        private double _decLatDouble;
        [DataMember]
        private double _decLonDouble;
        /// <summary>
        /// Kept as text. Position parses it for display, while FullPosition inserts it into its
        /// output unparsed.
        /// </summary>
        [DataMember]
        private string _alt;
        [DataMember]
        private string _pSigma;
        [DataMember]
        private string _vel;
        [DataMember]
        private string _rmsPos;
        [DataMember]
        private string _rmsVel;
        [DataMember]
        private string _pdop;
        [DataMember]
        private string _hdop;
        [DataMember]
        private string _vdop;
        [DataMember]
        private string _sol;
        [DataMember]
        private string _rTime;
        [DataMember]
        private string _rDate;
        [DataMember]
        private string _clockOffset;
        [DataMember]
        private string _oscOffset;
        [DataMember]
        public string CartesianPoint;

        #endregion

        #region Position

        /// <summary>
        /// Latitude in Degrees Minutes Seconds format.
        /// </summary>
        public string Lat
        {
            get
            {
                // With Pg false this returns an empty string before DDtoDMS is called, even if a
                // latitude is stored.
                if (!Pg) return string.Empty;
                return Coordinates.DDtoDMS(DecLatDouble, Coordinates.CoordinateType.Latitude);
            }
        }

        /// <summary>
        /// Latitude in Decimal Degrees format.
        /// </summary>
        public string DecLat
        {
            get
            {
                if (!Pg) return string.Empty;
                // Uses the invariant culture, so 47.25 always renders as "47.25" with a dot,
                // whatever the machine locale.
                return DecLatDouble.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Decimal Degrees Latitude as a double.
        /// </summary>
        public double DecLatDouble
        {
            // Not gated by Pg; it returns the stored value whether or not Pg is set.
            get { return _decLatDouble; }
            set { _decLatDouble = value; }
        }

        /// <summary>
        /// Longitude in Degrees Minutes Seconds format.
        /// </summary>
        public string Lon
        {
            get
            {
                if (!Pg) return string.Empty;
                return Coordinates.DDtoDMS(DecLonDouble, Coordinates.CoordinateType.Longitude);
            }
        }

        /// <summary>
        /// Longitide in Decimal Degrees format.
        /// </summary>
        public string DecLon
        {
            get
            {
                if (!Pg) return string.Empty;
                // Invariant formatting, for the same reason as DecLat: a negative longitude such
                // as -8.5 always gives "-8.5".
                return DecLonDouble.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Decimal Degrees Longitude as a double.
        /// </summary>
        public double DecLonDouble
        {
            get { return _decLonDouble; }
            set { _decLonDouble = value; }
        }

        /// <summary>
        /// Altitude.
        /// </summary>
        public string Alt
        {
            get { return _alt; }
            set { _alt = value; }
        }

        /// <summary>
        /// Position Sigma.
        /// </summary>
        public string pSigma
        {
            get { return _pSigma; }
            set { _pSigma = value; }
        }
        #endregion

        #region Velocity

        /// <summary>
        /// Speed from the receiver as a string.
        /// </summary>
        public string Vel
        {
            get { return _vel; }
            set { _vel = value; }
        }

        #endregion

        #region Error Estimates

        /// <summary>
        /// RMS position.
        /// </summary>
        public string RmsPos
        {
            get { return _rmsPos; }
            set { _rmsPos = value; }
        }

        /// <summary>
        /// RMS velocity.
        /// </summary>
        public string RmsVel
        {
            get { return _rmsVel; }
            set { _rmsVel = value; }
        }

        /// <summary>
        /// PDOP.
        /// </summary>
        public string Pdop
        {
            get { return _pdop; }
            set { _pdop = value; }
        }

        /// <summary>
        /// HDOP.
        /// </summary>
        public string Hdop
        {
            get { return _hdop; }
            set { _hdop = value; }
        }

        /// <summary>
        /// VDOP.
        /// </summary>
        public string Vdop
        {
            get { return _vdop; }
            set { _vdop = value; }
        }

        #endregion

        #region Extras
        /// <summary>
        /// Solution status.
        /// </summary>
        public string Sol
        {
            get { return _sol; }
            set { _sol = value; }
        }

        /// <summary>
        /// Receiver time.
        /// </summary>
        public string RTime
        {
            get { return _rTime; }
            set { _rTime = value; }
        }

        /// <summary>
        /// Receiver date.
        /// </summary>
        public string RDate
        {
            get { return _rDate; }
            set { _rDate = value; }
        }

        /// <summary>
        /// Clock offset.
        /// </summary>
        public string ClockOffset
        {
            get { return _clockOffset; }
            set { _clockOffset = value; }
        }

        /// <summary>
        /// Oscillator offset.
        /// </summary>
        public string OscOffset
        {
            get { return _oscOffset; }
            set { _oscOffset = value; }
        }

        /// <summary>
        /// Starts as an empty list for a newly constructed object. The public setter replaces the
        /// whole list reference.
        /// </summary>
        [DataMember]
        private List<LinkInfo> _link = new List<LinkInfo>();

        /// <summary>
        /// Link information.
        /// </summary>
        public List<LinkInfo> Link
        {
            get { return _link; }
            set { _link = value; }
        }

        /// <summary>
        /// Starts as an empty array, so the filtered views and counts return empty lists and 0 on a
        /// new object. Every constellation getter and UsedInPos enumerate this array through Where
        /// or Count, so a null assigned through the setter makes them throw ArgumentNullException.
        /// </summary>
        [DataMember]
        private SatInfo[] _satellites = new SatInfo[0];

        /// <summary>
        /// Satellite information.
        /// </summary>
        public SatInfo[] Satellites
        {
            get { return _satellites; }
            set { _satellites = value; }
        }

        /// <summary>
        /// A new OrientationInfo is created with each EpochInfo, and the setter swaps the
        /// reference.
        /// </summary>
        [DataMember]
        private OrientationInfo _orientation = new OrientationInfo();

        /// <summary>
        /// Orientation information.
        /// </summary>
        public OrientationInfo Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Unlike the neighbouring fields, this one has no [DataMember], so data-contract
        /// serialization leaves it out.
        /// </summary>
        public List<AcmanacInfo> Almanac = new List<AcmanacInfo>();


        #endregion

        #region Satellites

        /// <summary>
        /// List of currently visible GPS satellites and associated information.
        /// </summary>
        public List<SatInfo> gps
        {
            // Each read runs GetSystem again and returns a new list, so adding to the result does
            // not change Satellites. Callers reading it in a loop pay for a full filter pass each
            // time.
            get { return GetSystem(Satellites, SatSystem.GPS); }
        }

        /// <summary>
        /// List of currently visible GLONASS satellites and the associated information
        /// </summary>
        public List<SatInfo> glo
        {
            get { return GetSystem(Satellites, SatSystem.GLO); }
        }

        /// <summary>
        /// List of currently visible Galileo satellites and the associated information
        /// </summary>
        public List<SatInfo> gal
        {
            get { return GetSystem(Satellites, SatSystem.GAL); }
        }

        /// <summary>
        /// List of commincating SBAS satellites and theassociated information
        /// </summary>
        public List<SatInfo> sb
        {
            get { return GetSystem(Satellites, SatSystem.SBAS); }
        }

        /// <summary>
        /// List of communicating QZSS satellites and the associated information
        /// </summary>
        public List<SatInfo> qzss
        {
            get { return GetSystem(Satellites, SatSystem.QZSS); }
        }

        /// <summary>
        /// List of communicating Beidou Satellites and the Associated inforumation
        /// </summary>
        public List<SatInfo> compass
        {
            // Filters on SatSystem.BDS and reads the same Satellites array as the other views.
            get { return GetSystem(Satellites, SatSystem.BDS); }
        }

        /// <summary>
        /// List of communicating IRNSS Satellites and the Associated inforumation
        /// </summary>
        public List<SatInfo> irnss
        {
            get { return GetSystem(Satellites, SatSystem.IRNSS); }
        }

        /// <summary>
        /// List of unknown satellites and the associated information.
        /// </summary>
        public List<SatInfo> unknown
        {
            // Collects the satellites whose SysState is UNKN; GetAverage has no case for this
            // system.
            get { return GetSystem(Satellites, SatSystem.UNKN); }
        }

        /// <summary>
        /// The number of satellites used in this epoch's position,
        /// easily accessible.
        /// </summary>
        public int UsedInPos
        {
            // Counts across the whole Satellites array, so it equals the sum of the per-system
            // counts only if every satellite has one of the eight filtered SysState values.
            get { return Satellites.Count(s => s.UsedInPosition); }
        }

        /// <summary>
        /// Builds the gps list and then counts it, so each read costs a filter pass plus a count.
        /// The other per-system counts below work the same way.
        /// </summary>
        public int GpsUsedInPos
        {
            get { return gps.Count(status => status.UsedInPosition); }
        }

        public int GloUsedInPos
        {
            get { return glo.Count(status => status.UsedInPosition); }
        }

        public int GalUsedInPos
        {
            get { return gal.Count(status => status.UsedInPosition); }
        }

        public int SbUsedInPos
        {
            get { return sb.Count(status => status.UsedInPosition); }
        }

        public int QzssUsedInPos
        {
            get { return qzss.Count(status => status.UsedInPosition); }
        }

        public int CompassUsedInPos
        {
            get { return compass.Count(status => status.UsedInPosition); }
        }

        public int IrnssUsedInPos
        {
            get { return irnss.Count(status => status.UsedInPosition); }
        }

        
        public int UnknownUsedInPos
        {
            get { return unknown.Count(status => status.UsedInPosition); }
        }


        /// <summary>
        /// Matches on SysState by equality and materialises the result with ToList. Each satellite
        /// therefore lands in at most one constellation list, and the order of Satellites is kept.
        /// </summary>
        private static List<SatInfo> GetSystem(IEnumerable<SatInfo> statuses, SatSystem system)
        {
            return statuses.Where(status => status.SysState == system).ToList();
        }


        #endregion

        #region Combos

        /// <summary>
        /// First-level Presentation.
        /// </summary>
        public string Position
        {
            get
            {
                // Same Pg gate as the other text views, checked before Alt is parsed.
                if (!Pg) return string.Empty;
                double altitude;
                // Alt is parsed with NumberStyles.Any under the invariant culture. If it succeeds,
                // the height is appended with two decimals. For example, "1,234.5" parses to
                // 1234.5 and gives "... H:1234.50m". If Alt is null, empty or not numeric, only
                // the latitude and longitude text is returned. Both branches call DDtoDMS with the
                // extra argument 2, unlike Lat and Lon.
                return double.TryParse(Alt, NumberStyles.Any, CultureInfo.InvariantCulture, out altitude)
                           ? string.Format(CultureInfo.InvariantCulture, "{0} {1} H:{2:0.00}m",
                                           Coordinates.DDtoDMS(DecLatDouble,
                                                               Coordinates.CoordinateType.
                                                                   Latitude, 2),
                                           Coordinates.DDtoDMS(DecLonDouble,
                                                               Coordinates.CoordinateType.
                                                                   Longitude, 2), altitude)
                           : string.Format(CultureInfo.InvariantCulture, "{0} {1}", Coordinates.DDtoDMS(
                               DecLatDouble, Coordinates.CoordinateType.Latitude, 2),
                                           Coordinates.DDtoDMS(DecLonDouble,
                                                               Coordinates.CoordinateType.
                                                                   Longitude, 2));
            }
        }

        /// <summary>
        /// Mouse-over Presentation.
        /// </summary>
        public string FullPosition
        {
            get
            {
                // Builds its text from the Lat and Lon properties, which use the two-argument
                // DDtoDMS call, and from the Alt string as stored. Alt is never parsed here, so a
                // null Alt still yields the "H:" and "m" around nothing.
                return Pg ? string.Format(CultureInfo.InvariantCulture, "{0} {1} H:{2:0.00}m", Lat, Lon, Alt) : string.Empty;
            }
        }

        /// <summary>
        /// Dispatches to the per-constellation helper, and that helper chooses the Sn slot for the
        /// signal. A Signal the chosen helper does not handle makes it throw, as does any system
        /// without a case here, such as UNKN.
        /// </summary>
        public double GetAverage(SatSystem system, Signal signal)
        {
            switch (system)
            {
                case SatSystem.GPS:
                    return GetGpsAverage(signal);
                case SatSystem.GLO:
                    return GetGloAverage(signal);
                // COMPASS and BDS share one branch, so either value reaches GetBdsAverage, which
                // reads the compass list (SysState BDS).
                case SatSystem.COMPASS:
                case SatSystem.BDS:
                    return GetBdsAverage(signal);
                case SatSystem.GAL:
                    return GetGalAverage(signal);
                case SatSystem.QZSS:
                    return GetQzssAverage(signal);
                case SatSystem.SBAS:
                    return GetSbasAverage(signal);
                
                case SatSystem.IRNSS:
                    return GetIrnssAverage(signal);

                // Any other SatSystem value, including UNKN, ends here with a plain Exception.
                default:
                    throw new Exception("Unsupported Systems");
            }
        }

        /// <summary>
        /// IRNSS supports two signals: L1 reads Sn1 and L5 reads Sn5. Other Signal values throw.
        /// </summary>
        private double GetIrnssAverage(Signal signal)
        {
            List<string> list;

            switch (signal)
            {
                case Signal.L1:
                    list = (from g in irnss where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.L5:
                    list = (from g in irnss where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Irnss signal");
            }
            // Null or empty strings are dropped before parsing, so a missing value does not count
            // as zero. Each kept value goes through int.Parse with the current culture, and a
            // value such as "42.5" raises FormatException out of the getter. For example, Sn1
            // values "42", "" and "45" average to 43.5. With no usable values the result is 0.0,
            // which looks the same as a real average of zero.
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        /// <summary>
        /// SBAS uses the same slot pair as IRNSS: L1 reads Sn1 and L5 reads Sn5.
        /// </summary>
        private double GetSbasAverage(Signal signal)
        {
            List<string> list;

            switch (signal)
            {
                case Signal.L1:
                    list = (from g in sb where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.L5:
                    list = (from g in sb where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Sbas signal");
            }
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        /// <summary>
        /// Convenience wrappers for binding. Every read recomputes the filter and the average from
        /// Satellites.
        /// </summary>
        public double SbasL1Aver { get { return GetSbasAverage(Signal.L1); } }

        public double SbasL5Aver { get { return GetSbasAverage(Signal.L5); } }

        /// <summary>
        /// QZSS reads six slots: CA to Sn1, SAIF to Sn2, LEX to Sn3, L2C to Sn4, L5 to Sn5 and L1C
        /// to Sn6.
        /// </summary>
        private double GetQzssAverage(Signal signal)
        {
            List<string> list;

            switch (signal)
            {
                case Signal.CA:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.SAIF:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn2) select g.Sn2).ToList();
                    break;
                case Signal.LEX:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn3) select g.Sn3).ToList();
                    break;
                case Signal.L2C:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn4) select g.Sn4).ToList();
                    break;
                case Signal.L5:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                case Signal.L1C:
                    list = (from g in qzss where !string.IsNullOrEmpty(g.Sn6) select g.Sn6).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Qzss signal");
            }
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        /// <summary>
        /// Each of these properties fixes one Signal and recomputes on every read.
        /// </summary>
        public double QzssCAAver { get { return GetQzssAverage(Signal.CA); } }
        
        public double QzssSaifAver { get { return GetQzssAverage(Signal.SAIF); } }
        
        public double QzssLexAver { get { return GetQzssAverage(Signal.LEX); } }
        
        public double QzssL2CAver { get { return GetQzssAverage(Signal.L2C); } }
        
        public double QzssL5Aver { get { return GetQzssAverage(Signal.L5); } }
        
        public double QzssL1CAver { get { return GetQzssAverage(Signal.L1C); } }

        /// <summary>
        /// Galileo reads five slots: E1 to Sn1, E5 to Sn2, E5B to Sn3, E6 to Sn4 and E5A to Sn5.
        /// Sn6 is never read for Galileo.
        /// </summary>
        private double GetGalAverage(Signal signal)
        {
            List<string> list;
            
            switch (signal)
            {
                case Signal.E1:
                    list = (from g in gal where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.E5:
                    list = (from g in gal where !string.IsNullOrEmpty(g.Sn2) select g.Sn2).ToList();
                    break;
                case Signal.E5B:
                    list = (from g in gal where !string.IsNullOrEmpty(g.Sn3) select g.Sn3).ToList();
                    break;
                case Signal.E6:
                    list = (from g in gal where !string.IsNullOrEmpty(g.Sn4) select g.Sn4).ToList();
                    break;
                case Signal.E5A:
                    list = (from g in gal where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Gal signal");
            }
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        /// <summary>
        /// Recomputed on each read, like the other average wrappers.
        /// </summary>
        public double GalE1Aver { get { return GetGalAverage(Signal.E1); } }
        
        public double GalE5Aver { get { return GetGalAverage(Signal.E5); } }
        
        public double GalE5BAver { get { return GetGalAverage(Signal.E5B); } }
        
        public double GalE6Aver { get { return GetGalAverage(Signal.E6); } }
        
        public double GalE5AAver { get { return GetGalAverage(Signal.E5A); } }

        /// <summary>
        /// BeiDou reads three slots out of numeric order: B1 to Sn1, B3 to Sn4 and B2 to Sn5. Slots
        /// Sn2, Sn3 and Sn6 are ignored for this system.
        /// </summary>
        private double GetBdsAverage(Signal signal)
        {
            List<string> list;

            switch (signal)
            {
                // When adding a BeiDou signal, keep the slot choice in step with how the SatInfo
                // slots are filled, since the Signal order here does not follow the slot order.
                case Signal.B1:
                    list = (from g in compass where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.B3:
                    list = (from g in compass where !string.IsNullOrEmpty(g.Sn4) select g.Sn4).ToList();
                    break;
                case Signal.B2:
                    list = (from g in compass where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                default:
                    throw new Exception("Unsupported BeiDou signal");
            }
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        public double BdsB1Aver { get { return GetBdsAverage(Signal.B1); } }
        
        public double BdsB2Aver { get { return GetBdsAverage(Signal.B2); } }
        
        public double BdsB3Aver { get { return GetBdsAverage(Signal.B3); } }

        /// <summary>
        /// GLONASS reads five slots: CAL1 to Sn1, P1 to Sn2, P2 to Sn3, CAL2 to Sn4 and L3 to Sn5.
        /// P1 and P2 are the same Signal values GPS uses, but here they filter the glo list.
        /// </summary>
        private double GetGloAverage(Signal signal)
        {
            List<string> list;
            switch (signal)
            {
                case Signal.CAL1:
                    list = (from g in glo where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.P1:
                    list = (from g in glo where !string.IsNullOrEmpty(g.Sn2) select g.Sn2).ToList();
                    break;
                case Signal.P2:
                    list = (from g in glo where !string.IsNullOrEmpty(g.Sn3) select g.Sn3).ToList();
                    break;
                case Signal.CAL2:
                    list = (from g in glo where !string.IsNullOrEmpty(g.Sn4) select g.Sn4).ToList();
                    break;
                case Signal.L3:
                    list = (from g in glo where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Glo signal");
            }
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;
        }

        /// <summary>
        /// Each wrapper fixes one GLONASS signal and averages over the glo list on every read.
        /// </summary>
        public double GloCaL1Aver { get { return GetGloAverage(Signal.CAL1); } }

        public double GloP1Aver { get { return GetGloAverage(Signal.P1); } }

        public double GloP2Aver { get { return GetGloAverage(Signal.P2); } }

        public double GloCaL2Aver { get { return GetGloAverage(Signal.CAL2); } }

        public double GloL3Aver { get { return GetGloAverage(Signal.L3); } }


        /// <summary>
        /// GPS reads six slots: CA to Sn1, P1 to Sn2, P2 to Sn3, L2C to Sn4, L5 to Sn5 and L1C to
        /// Sn6. This matches the QZSS layout except for Sn2 and Sn3.
        /// </summary>
        private double GetGpsAverage(Signal signal)
        {
            List<string> list;

            switch (signal)
            {
                case Signal.CA:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn1) select g.Sn1).ToList();
                    break;
                case Signal.P1:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn2) select g.Sn2).ToList();
                    break;
                case Signal.P2:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn3) select g.Sn3).ToList();
                    break;
                case Signal.L2C:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn4) select g.Sn4).ToList();
                    break;
                case Signal.L5:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn5) select g.Sn5).ToList();
                    break;
                case Signal.L1C:
                    list = (from g in gps where !string.IsNullOrEmpty(g.Sn6) select g.Sn6).ToList();
                    break;
                default:
                    throw new Exception("Unsupported Gps signal");
            }
            // Same empty-to-zero and int.Parse rules as the other helpers. For example, two GPS
            // satellites with Sn1 of "40" and "44" give a CA average of 42.0.
            return list.Count > 0 ? list.Average(g => int.Parse(g)) : 0.0;

        }

        /// <summary>
        /// Recomputed from Satellites on each read; nothing is cached between reads.
        /// </summary>
        public double GpsCAAver { get { return GetGpsAverage(Signal.CA); } }

        public double GpsP1Aver { get { return GetGpsAverage(Signal.P1); } }

        public double GpsP2Aver { get { return GetGpsAverage(Signal.P2); } }

        public double GpsL2CAver { get { return GetGpsAverage(Signal.L2C); } }

        public double GpsL5Aver { get { return GetGpsAverage(Signal.L5); } }

        public double GpsL1CAver { get { return GetGpsAverage(Signal.L1C); } }

        #endregion
    }
}
