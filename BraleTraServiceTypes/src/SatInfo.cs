/*
 * Serializable record for one tracked satellite: system, number and frequency, elevation and
 * azimuth, signal strings Sn1 to Sn6, Doppler, status, tracking time, cycle-slip strings and an
 * almanac flag. The serialized state is the DataMember fields. The other properties work out
 * display values on each read and cache nothing. The system-dependent properties switch on _system
 * to choose a number, a name or a band tag, and the Plot properties project elevation and azimuth
 * onto a unit sky disc shifted into the range 0 to 2.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
	[DataContract]
	public class SatInfo
	{
		/// <summary>
		/// Every system-dependent property below switches on this field, and any value outside the
		/// seven listed systems goes to that switch's fallback.
		/// </summary>
		[DataMember]
        private SatSystem _system;
		[DataMember]
		private int _num;
		[DataMember]
		private int _freq;
		[DataMember]
		private string _elevation;
		[DataMember]
		private string _azimuth;
        [DataMember]
        private string _sn1;
		/// <summary>
		/// Sn2, Sn3 and Sn5 are public fields, while Sn1, Sn4 and Sn6 wrap private fields, so their
		/// serialized member names differ in form (Sn2 but _sn1).
		/// </summary>
		[DataMember]
		public string Sn2;
		[DataMember]
		public string Sn3;
        [DataMember]
        private string _sn4;
		[DataMember]
		public string Sn5;
		[DataMember]
        private string _sn6;
        [DataMember]
        private string _dopler;
        [DataMember]
        private string _status;
        [DataMember]
        private string _trackT;
        [DataMember]
        private bool _hasAlmanac;
        [DataMember]
        private string _cSlipL1;
        [DataMember]
        private string _cSlipL2;

		/// <summary>
		/// Maps GPS through IRNSS to 1 to 7, and anything else, including UNKN, to 99. SysNum, Sys
		/// and SysState list the same seven systems, so a new system has to be added to all three.
		/// </summary>
		public string SysNum
		{
			get
			{
				switch (_system)
				{
				    case SatSystem.GPS:
				        return "1";
				    case SatSystem.GLO:
				        return "2";
				    case SatSystem.GAL:
				        return "3";
				    case SatSystem.SBAS:
				        return "4";
				    case SatSystem.QZSS:
				        return "5";
				    case SatSystem.BDS:
				        return "6";
				    case SatSystem.IRNSS:
				        return "7";
				}

				return "99";
			}
		}

		/// <summary>
		/// Returns the enum name for the seven known systems and ?? for any other value, so an
		/// unlisted value never shows its own name.
		/// </summary>
		public string Sys
		{
			get
			{
				switch (_system)
				{
				    case SatSystem.GPS:
				    case SatSystem.GLO:
				    case SatSystem.GAL:
				    case SatSystem.SBAS:
				    case SatSystem.QZSS:
				    case SatSystem.BDS:
				    case SatSystem.IRNSS:
				        return _system.ToString();
				}

				return "??";
			}
		}

		/// <summary>
		/// Any value other than the seven listed, including an undefined cast value, is returned as
		/// SatSystem.UNKN.
		/// </summary>
		public SatSystem SysState
		{
			get
			{
				switch (_system)
				{
				    case SatSystem.GPS:
				    case SatSystem.GLO:
				    case SatSystem.GAL:
				    case SatSystem.SBAS:
				    case SatSystem.QZSS:
				    case SatSystem.BDS:
				    case SatSystem.IRNSS:
				        return _system;
				}

				return SatSystem.UNKN;
			}
		}

        /// <summary>
        /// For GLO the number carries its frequency, and 255 shows as a question mark: Num 255 with
        /// Freq 3 gives ?/3, and Num 7 with Freq 1 gives 7/1. Other systems show only Num, in
        /// invariant culture.
        /// </summary>
        public string DisplayNum
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.GLO:
                    {
                        return Num.ToString(CultureInfo.InvariantCulture).Replace("255", "?") + "/" + Freq;
                    }
                    default:
                        return Num.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        public int Num
		{
			get
			{
				return _num;
			}
			set
			{
				_num = value;
			}
		}

		public int Freq
		{
			get
			{
				return _freq;
			}
			set
			{
				_freq = value;
			}
		}

		public string Elevation
		{
			get
			{
				return _elevation;
			}
			set
			{
				_elevation = value;
			}
		}

		public string Azimuth
		{
			get
			{
				return _azimuth;
			}
			set
			{
				_azimuth = value;
			}
		}

        public string Sn1
		{
			get
			{
				return _sn1;
			}
			set
			{
				_sn1 = value;
			}
		}

        /// <summary>
        /// A Display property adds a band tag only when the value is non-empty and the system has a
        /// mapping, so GAL Sn2 42 becomes 42(E5). Null, empty or unmapped values are returned
        /// unchanged.
        /// </summary>
        public string Sn2Display
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.GAL:
                        if (!string.IsNullOrEmpty(Sn2))
                        {
                            return Sn2 + "(E5)";
                        }

                        return Sn2;
                    case SatSystem.BDS:
                        if (!string.IsNullOrEmpty(Sn2))
                        {
                            return Sn2 + "(B1-2)";
                        }

                        return Sn2;
                    default:
                        return Sn2;
                }
            }
        }

        /// <summary>
        /// Sn5Display also reads Sn3 for BDS, so changing how Sn3 is filled changes that label too.
        /// </summary>
        public string Sn3Display
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.GAL:
                        if (!string.IsNullOrEmpty(Sn3))
                        {
                            return Sn3 + "(E5b)";
                        }

                        return Sn3;
                    case SatSystem.QZSS:
                        if (!string.IsNullOrEmpty(Sn3))
                        {
                            return Sn3 + "(LEX)";
                        }

                        return Sn3;
                    case SatSystem.BDS:
                        if (!string.IsNullOrEmpty(Sn3))
                        {
                            return Sn3 + "(B2)";
                        }

                        return Sn3;
                    default:
                        return Sn3;
                }
            }
        }

        public string Sn4
		{
			get
			{
				return _sn4;
			}
			set
			{
				_sn4 = value;
			}
		}

        public string Sn4Display
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.GAL:
                        if (!string.IsNullOrEmpty(Sn4))
                        {
                            return Sn4 + "(E6)";
                        }

                        return Sn4;
                    case SatSystem.BDS:
                        if (!string.IsNullOrEmpty(Sn4))
                        {
                            return Sn4 + "(B3)";
                        }

                        return Sn4;
                    default:
                        return Sn4;
                }
            }
        }

        /// <summary>
        /// For BDS, Sn5 40 gives 40(B2) when Sn3 is empty and 40(B2a) when Sn3 is 38.
        /// </summary>
        public string Sn5Display
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.GLO:
                        if (!string.IsNullOrEmpty(Sn5))
                        {
                            return Sn5 + "(G3)";
                        }

                        return Sn5;
                    case SatSystem.GAL:
                        if (!string.IsNullOrEmpty(Sn5))
                        {
                            return Sn5 + "(E5a)";
                        }

                        return Sn5;
                    case SatSystem.BDS:
                        if (!string.IsNullOrEmpty(Sn5))
                        {
                            // Sn3 empty = B2 instead B2a
                            if (string.IsNullOrEmpty(Sn3))
                            {
                                return Sn5 + "(B2)";
                            }
                            return Sn5 + "(B2a)";
                        }

                        return Sn5;
                    default:
                        return Sn5;
                }
            }
        }

        public string Sn6Display
        {
            get
            {
                switch (_system)
                {
                    case SatSystem.BDS:
                        if (!string.IsNullOrEmpty(Sn6))
                        {
                            return Sn6 + "(B1C)";
                        }

                        return Sn6;
                    default:
                        return Sn6;
                }
            }
        }

        public string Sn6
		{
			get
			{
				return _sn6;
			}
			set
			{
				_sn6 = value;
			}
		}

        public string Dopler
		{
			get
			{
				return _dopler;
			}
			set
			{
				_dopler = value;
			}
		}

        public string Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

        /// <summary>
        /// Worked out from the Status text on each read; a null or non-numeric Status gives false.
        /// </summary>
        public bool UsedInPosition
		{
			get
			{
                int val;
                if (int.TryParse(Status, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                {
                    // True when the code is below NavstNoMeas, equals NavstL2C or NavstL5, or
                    // falls in either inclusive range NavstRtkCA to NavstRtkCaL2C or NavstRtkL5 to
                    // NavstRtkCaL2Cl5. Because && binds tighter than ||, the nested parentheses do
                    // not change the result.
                    return val < Constants.NavstNoMeas ||
                        val == Constants.NavstL2C ||
                        val == Constants.NavstL5 ||
                        (val >= Constants.NavstRtkCA && val <= Constants.NavstRtkCaL2C || 
                        (val >= Constants.NavstRtkL5 && val <= Constants.NavstRtkCaL2Cl5));
                }

                else return false;
            }
		}

        public string TrackT
		{
			get
			{
				return _trackT;
			}
			set
			{
				_trackT = value;
			}
		}

        public string CSlipL1
		{
			get
			{
				return _cSlipL1;
			}
			set
			{
				_cSlipL1 = value;
			}
		}

        public string CSlipL2
		{
			get
			{
				return _cSlipL2;
			}
			set
			{
				_cSlipL2 = value;
			}
		}

	    public bool HasAlmanac
	    {
	        get
	        {
	            return _hasAlmanac;
	        }
	        set
	        {
	            _hasAlmanac = value;
	        }
	    }

        /// <summary>
        /// X and Y lie in -1 to 1, so 1+X and 1-X fall in 0 to 2, followed by a star. Concatenating
        /// a double uses the current culture, so Replace turns a comma decimal separator into a
        /// dot. For example, azimuth 0 and elevation 0 give PlotX 1*, PlotY 0* and PlotYrev 2*.
        /// </summary>
        public string PlotX
        {
            get { return ((1 + X) + "*").Replace(",", "."); }
        }

        public string PlotXrev
        {
            get { return ((1 - X) + "*").Replace(",", "."); }
        }

        public string PlotY
        {
            get { return ((1 + Y) + "*").Replace(",", "."); }
        }

        public string PlotYrev
        {
            get { return ((1 - Y) + "*").Replace(",", "."); }
        }

        public SatSystem System
        {
            get { return _system; }
            set { _system = value; }
        }

        /// <summary>
        /// Null text, or text that does not parse as an integer, gives 0, which the projection
        /// places on the horizon.
        /// </summary>
        private int ElInt32 
        {
            get
            {
                int val;
                if (!int.TryParse(Elevation, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                {
                    return 0;
                }

                return val;
            }
        }

        /// <summary>
        /// Parses like ElInt32, so a failed parse gives azimuth 0.
        /// </summary>
        private int AzInt32
        {
            get
            {
                int val;
                if (!int.TryParse(Azimuth, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                {
                    return 0;
                }

                return val;
            }
        }

        /// <summary>
        /// Radius on the sky disc: cos of the elevation in degrees, 1 at the horizon and 0 at the
        /// zenith, so a satellite straight overhead plots at the centre.
        /// </summary>
        private double Koef
        {
            get
            {
                return global::System.Math.Cos(ElInt32 * global::System.Math.PI / 180);
            }
        }

        /// <summary>
        /// Sin of the azimuth times the radius, so azimuth 90 at elevation 0 gives X 1.
        /// </summary>
        private double X
        {
            get
            {
                return global::System.Math.Sin(AzInt32 * global::System.Math.PI / 180) * Koef;
            }
        }

        /// <summary>
        /// Negated cos of the azimuth times the radius, so azimuth 0 at the horizon gives Y -1 and
        /// PlotY 0*.
        /// </summary>
        private double Y
        {
            get
            {
                return (-1) * global::System.Math.Cos(AzInt32 * global::System.Math.PI / 180) * Koef;
            }
        }
	}
}
