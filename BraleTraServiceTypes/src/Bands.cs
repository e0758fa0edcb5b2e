namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Frequency bands of a spectrum; the names are the band names the hub's spectrum data carries.
    /// </summary>
    public enum Bands
    {
        GpsL1,
        GpsL2,
        GpsL5,
        GlnL1,
        GlnL2,
        GloL3,
        GalE5B,
        GalE5,
        GalE6,
        BeiB1,
        BeiB3,
        W1,
        W5,
        W6,
        Unknown
    }
}
