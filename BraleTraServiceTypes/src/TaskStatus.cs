/*
 * Lists task states from None at 0 to Finished at 6, each tagged with a resource key.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Started is tagged with the same key as MetricState.Started, and Faulted with the same key as
    /// Result.Faulted, so one resource entry serves both enums.
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// None is tagged with the AllString key rather than one of its own name.
        /// </summary>
        [LocalizedEnum("AllString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        None,
        
        /// <summary>
        /// Waiting.
        /// </summary>
        [LocalizedEnum("Waiting", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Waiting,
        /// <summary>
        /// Started.
        /// </summary>
        [LocalizedEnum("Started", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Started,
    
        /// <summary>
        /// Progress.
        /// </summary>
        [LocalizedEnum("Progress", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Progress,
    
        /// <summary>
        /// Stopped.
        /// </summary>
        [LocalizedEnum("Stopped", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Stopped,
    
        /// <summary>
        /// Error.
        /// </summary>
        [LocalizedEnum("Faulted", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Faulted,

        /// <summary>
        /// Finished.
        /// </summary>
        [LocalizedEnum("Finished", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Finished
    }
}
