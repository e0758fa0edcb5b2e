/*
 * Band centre frequencies in MHz as const fields; C# copies const values into calling code at
 * compile time, so a change here reaches other assemblies only when they are rebuilt.
 */
namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Centre frequencies of the bands, in MHz.
    /// </summary>
    public static class SpectrumConstants
    {
        public const double GpsL1Mid = 1575.42;
        public const double GpsL2Mid = 1227.60;
        public const double GpsL5Mid = 1176.45;
        public const double GlnL1Mid = 1602.0;
        public const double GlnL2Mid = 1246.0;
        public const double GlnL3Mid = 1202.025;
        public const double GalE5BMid = 1207.14;
        public const double GalE5Mid = 1191.795;
        public const double GalE6Mid = 1278.75;
        public const double BeiB1Mid = 1561.098;
        public const double BeiB3Mid = 1268.52;
    }
}
