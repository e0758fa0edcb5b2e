/*
 * Declares which log IHub.LogCount and LogList read, System 0, User 1 and Task 2, and the levels
 * of a record, each tagged with a resource key.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    public enum LogType
    {
        System,
        User,
        Task
    }

    public enum LogRecordType
    {
        [LocalizedEnum("LogInfoLevel", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Info,
        [LocalizedEnum("LogWarningLevel", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Warning,
        [LocalizedEnum("LogErrorLevel", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Error
    }
}
