using System.Windows.Controls;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// The sub-tasks of a file's task, shown under its row in the task list.
    /// </summary>
    public partial class SubTasksDataGrid : UserControl
    {
        public SubTasksDataGrid()
        {
            InitializeComponent();
        }
    }
}
