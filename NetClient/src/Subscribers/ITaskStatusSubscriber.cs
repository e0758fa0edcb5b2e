using BraleTra.ServiceTypes;

namespace NetClient.Subscribers
{
    /// <summary>
    /// A view that shows the hub's file tasks as the callbacks report them.
    /// </summary>
    public interface ITaskStatusSubscriber
    {
        void FileTaskInfoAdd(GroupTaskInfo fileTasks);
        void FileTaskInfoUpdate(FileElement[] updatedInfo);
        void SubTaskInfoAdd(SubTaskUpdate subTask);
        void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo);
    }
}
