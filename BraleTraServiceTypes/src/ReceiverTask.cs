/*
 * Declares task kinds, task results and the operations IHub.ManageTask accepts; none sets explicit
 * values, so each counts from 0.
 */
using LocalResources;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Большая Задача
    /// </summary>
    public enum TaskType
    {
        /// <summary>
        /// FtpUpload is 0, Save 1 and RunBatFile 2; each resource key differs from its member's
        /// name.
        /// </summary>
        [LocalizedEnum("UploadFileToFtpServer", NameResourceType = typeof(LocalResources.Properties.Resources))]
        FtpUpload,
        [LocalizedEnum("SaveFileOnServer", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Save,
        [LocalizedEnum("RunBatchFile", NameResourceType = typeof(LocalResources.Properties.Resources))]
        RunBatFile
    };

    public enum Result
    {
        /// <summary>
        /// None is 0 and is the only Result member without a resource key; Faulted shares its key
        /// with TaskStatus.Faulted.
        /// </summary>
        None,
        [LocalizedEnum("CompletedString", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Finished,
        [LocalizedEnum("Faulted", NameResourceType = typeof(LocalResources.Properties.Resources))]
        Faulted
    }

    /// <summary>
    /// Операции над задачами
    /// </summary>
    public enum TaskOperation
    {
        /// <summary>
        /// Остановка
        /// </summary>
        Stop,
        
        /// <summary>
        /// Возобновление
        /// </summary>
        Restart,
        
        /// <summary>
        /// Отмена
        /// </summary>
        Cancel
    }

}
