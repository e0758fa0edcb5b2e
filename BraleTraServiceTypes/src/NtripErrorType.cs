/*
 * Lists NTRIP error kinds, with the first three tagged with resource keys.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum NtripErrorType
    {
        [LocalizedEnum("AuthorizationString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Authorization,
        [LocalizedEnum("OptionsString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Options,
        [LocalizedEnum("GgaString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Gga,
        /// <summary>
        /// None comes last, at 3, with no key, so an unset value reads as Authorization, not None.
        /// </summary>
        None
    }
}
