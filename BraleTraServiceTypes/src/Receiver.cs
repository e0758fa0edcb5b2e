/*
 * Declares satellite-system, signal and signal-code enums whose values count up from 0 in
 * declaration order, running across line breaks.
 */
using BraleTra.ServiceTypes.Modem;
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum SatSystem
    {
        /// <summary>
        /// So COMPASS is 5, IRNSS 8 and ALL 9.
        /// </summary>
        GPS = 0, GLO,  GAL, SBAS, QZSS,
        COMPASS, BDS,  UNKN, IRNSS,
        ALL
    }

    /// <summary>
    /// система спутников
    /// </summary>
    public enum SatelliteSystem
    {
        G = 0, R, S, T, M
    }

    public enum Signal
    {
        /// <summary>
        /// L3 is 9 and B3 is 19.
        /// </summary>
        CA = 0, CAL1, CAL2, P1, P2, L1, SAIF, LEX, L2C,
        L3, L5, L1C, E1, E5, E5B, E6, E5A, B1, B2,
        B3
    }

    public enum SignalCode
    {
        ca,
        p
    }
}
