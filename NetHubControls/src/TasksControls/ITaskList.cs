using BraleTra.ServiceTypes;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// The tasks of a template being edited, which the toolstrip adds to and a task's settings
    /// delete from.
    /// </summary>
    public interface ITaskList
    {
        void AddTask(TaskType taskType);
        void DeleteTask(TaskSettingsWrapper taskSettings);
    }
}
