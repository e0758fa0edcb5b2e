using System;
using System.Globalization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Converts decimal degrees to degrees, minutes and seconds.
    /// </summary>
    public static class Coordinates
    {
        public enum CoordinateType
        {
            Latitude,
            Longitude
        }

        /// <summary>
        /// Hemisphere letter, whole degrees, whole minutes and the seconds as invariant text.
        /// </summary>
        public struct Dms
        {
            public string Heading;
            public int DD;
            public int Mm;
            public string Ss;
        }

        /// <summary>
        /// For example 55.755831 as a latitude gives N55°45'20.9916".
        /// </summary>
        public static string DDtoDMS(double dd, CoordinateType type)
        {
            return DDtoDMS(dd, type, 4);
        }

        public static string DDtoDMS(double dd, CoordinateType type, int decimals)
        {
            var dms = DDtoDMSStruct(dd, type, decimals);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00}'{3}\"", dms.Heading, dms.DD, dms.Mm, dms.Ss);
        }

        public static Dms DDtoDMSStruct(double dd, CoordinateType type)
        {
            return DDtoDMSStruct(dd, type, 6);
        }

        private static Dms DDtoDMSStruct(double dd, CoordinateType type, int decimals)
        {
            // Rounding the total seconds first keeps 59.99999 from showing as 60 seconds.
            var seconds = Math.Round(Math.Abs(dd) * 3600, decimals);
            var degrees = (int)(seconds / 3600);
            seconds -= degrees * 3600;
            var minutes = (int)(seconds / 60);
            seconds -= minutes * 60;
            return new Dms
                       {
                           Heading = type == CoordinateType.Latitude ? (dd < 0 ? "S" : "N") : (dd < 0 ? "W" : "E"),
                           DD = degrees,
                           Mm = minutes,
                           Ss = Math.Round(seconds, decimals).ToString("0." + new string('0', decimals), CultureInfo.InvariantCulture)
                       };
        }
    }
}
