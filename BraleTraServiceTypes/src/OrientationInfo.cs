/*
 * Serializable record of one attitude solution: time, pitch, roll and heading, with an RMS value
 * for each, a flag, and the Bl1Info, Bl2Info and Bl3Info strings. The serialized state is the
 * private DataMember fields, and the public properties read and write them without checks or
 * conversion, so any range such as an angle in degrees is up to the producer.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class OrientationInfo
	{
	    /// <summary>
	    /// Time is an int, so any fractional part has to be dropped before it is stored.
	    /// </summary>
	    [DataMember]
	    private int _time;
	    [DataMember]
	    private double _pitch;
        [DataMember]
	    private double _roll ;
        [DataMember]
	    private double _heading;
        [DataMember]
        private double _rmsPitch;
        [DataMember]
        private double _rmsRoll;
        [DataMember]
        private double _rmsHeading;
        /// <summary>
        /// Flag is a double, not an int or an enum, and nothing here gives meaning to its values.
        /// </summary>
        [DataMember]
        private double _flag;
        /// <summary>
        /// Stored as opaque text; nothing here parses these strings.
        /// </summary>
        [DataMember]
        private string _bl1Info;
        [DataMember]
        private string _bl2Info;
        [DataMember]
        private string _bl3Info;

		public int Time
		{
			get
			{
				return _time;
			}
			set
			{
				_time = value;
			}
		}

        public double Pitch
		{
			get
			{
				return _pitch;
			}
			set
			{
				_pitch = value;
			}
		}

        public double Roll
		{
			get
			{
				return _roll;
			}
			set
			{
				_roll = value;
			}
		}

        public double Heading
		{
			get
			{
				return _heading;
			}
			set
			{
				_heading = value;
			}
		}

        public double RmsPitch
		{
			get
			{
				return _rmsPitch;
			}
			set
			{
				_rmsPitch = value;
			}
		}

        public double RmsRoll
		{
			get
			{
				return _rmsRoll;
			}
			set
			{
				_rmsRoll = value;
			}
		}

        public double RmsHeading
		{
			get
			{
				return _rmsHeading;
			}
			set
			{
				_rmsHeading = value;
			}
		}

        public double Flag
		{
			get
			{
				return _flag;
			}
			set
			{
				_flag = value;
			}
		}

        public string Bl1Info
		{
			get
			{
				return _bl1Info;
			}
			set
			{
				_bl1Info = value;
			}
		}

        public string Bl2Info
		{
			get
			{
				return _bl2Info;
			}
			set
			{
				_bl2Info = value;
			}
		}

        public string Bl3Info
		{
			get
			{
				return _bl3Info;
			}
			set
			{
				_bl3Info = value;
			}
		}
	}
}
