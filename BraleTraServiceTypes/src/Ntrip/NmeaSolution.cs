/*
 * Names the fix-quality values of an NMEA GGA sentence, each tagged with a resource key that
 * spells out the value and its meaning.
 */
using LocalResources;

namespace BraleTra.ServiceTypes.Ntrip
{
    public enum NmeaSolution
    {
        /// <summary>
        /// Declaration order gives Invalid 0 up to Simulator 8, matching the digit that opens each
        /// key, so a GGA quality digit maps to its member by a plain cast; inserting or reordering
        /// members would break that match.
        /// </summary>
        [LocalizedEnum("0 Fix not available or invalid", NameResourceType = typeof (LocalResources.Properties.Resources))]
        Invalid,
        [LocalizedEnum("1 GPS SPS Mode (single point mode), fix valid", NameResourceType = typeof (LocalResources.Properties.Resources))]
        StandAlone,
        [LocalizedEnum("2 Differential GPS SPS Mode, fix valid", NameResourceType = typeof (LocalResources.Properties.Resources))]
        DGPS,
        [LocalizedEnum("3 GPS PPS Mode (single point mode), fix valid", NameResourceType = typeof (LocalResources.Properties.Resources))]
        PpsMode,
        [LocalizedEnum("4 RTK fixed", NameResourceType = typeof (LocalResources.Properties.Resources))]
        RtkFixed,
        [LocalizedEnum("5 RTK float", NameResourceType = typeof (LocalResources.Properties.Resources))]
        RtkFloat,
        [LocalizedEnum("6 Estimated (dead reckoning) mode", NameResourceType = typeof (LocalResources.Properties.Resources))]
        Estimated,
        [LocalizedEnum("7 Manual input mode", NameResourceType = typeof (LocalResources.Properties.Resources))]
        Manual,
        [LocalizedEnum("8 Simulator mode", NameResourceType = typeof (LocalResources.Properties.Resources))]
        Simulator
    }
}
