/*
 * Lists metric states from Accumulation at 0 to Idle at 3; only Idle has no resource key, and an
 * unset value reads as Accumulation.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum MetricState
    {
        [LocalizedEnum("AccumulationString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Accumulation,
        [LocalizedEnum("Started", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Started,
        [LocalizedEnum("Stopped", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Stopped,
        Idle
    }
}
