using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// A real-time logging job: where and how the messages of a receiver connection are written.
    /// Period is the length of one file in seconds, Interval the message rate in seconds.
    /// </summary>
    [DataContract]
    public class ScheduleJob
    {
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public int Period { get; set; }

        [DataMember]
        public int Interval { get; set; }

        [DataMember]
        public int FileCount { get; set; }

        [DataMember]
        public string Prefics { get; set; }

        [DataMember]
        public OutputMessages Messages { get; set; }

        [DataMember]
        public int MessagesTimeout { get; set; }

        [DataMember]
        public bool Rinex { get; set; }

        [DataMember]
        public RinexSettings RinexSettings { get; set; }

        /// <summary>
        /// The named period Period matches, or Other.
        /// </summary>
        public Periods PeriodEnum
        {
            get
            {
                switch (Period)
                {
                    case 900:
                        return Periods.Min15;
                    case 1800:
                        return Periods.Min30;
                    case 3600:
                        return Periods.Hour1;
                    case 10800:
                        return Periods.Hours3;
                    case 86400:
                        return Periods.Hours24;
                    default:
                        return Periods.Other;
                }
            }
        }

        /// <summary>
        /// Seconds of a named period; 0 for Other, which has no fixed length.
        /// </summary>
        public static int PeriodFromPeriodWrap(Periods period)
        {
            switch (period)
            {
                case Periods.Min15:
                    return 900;
                case Periods.Min30:
                    return 1800;
                case Periods.Hour1:
                    return 3600;
                case Periods.Hours3:
                    return 10800;
                case Periods.Hours24:
                    return 86400;
                default:
                    return 0;
            }
        }
    }
}
