/*
 * Vendors with explicit values 0 to 4; only JAVADGNSS carries a resource key, and unknown is the
 * default.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum Vendor
    {
        unknown = 0,
        [LocalizedEnum("JAVADGNSS", NameResourceType = typeof(LocalResources.Properties.Resources))]
        JAVADGNSS = 1,
        Topcon = 2,
        DRAVIRIX = 3,
        OTHER = 4,
    }
}
