/*
 * Lists modem states from None at 0 to Unpaired at 5; every member except None carries a resource
 * key, so an unset value is the one without a key.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum ModemState
    {
        None,
        [LocalizedEnum("ErrorString", NameResourceType = typeof (LocalResources.Properties.Resources))]
        Error,
        /// <summary>
        /// Connected uses the key GridViewColumn253 rather than one spelled after its name.
        /// </summary>
        [LocalizedEnum("GridViewColumn253", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Connected,
        [LocalizedEnum("ConfiguredString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Configured,
        [LocalizedEnum("PairedString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Paired,
        [LocalizedEnum("UnpairedString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Unpaired
    }
}
