using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BraleTra.ServiceTypes;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// Editor of a task template: its tasks, added from the toolstrip and deleted from their own
    /// settings.
    /// </summary>
    public partial class TaskTemplateControl : UserControl, ITaskList
    {
        public TaskTemplateControl()
        {
            InitializeComponent();
            toolstrip.TaskList = this;
            tasks.TaskList = this;
            tasks.listView.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("TaskSettingsWrappers"));
        }

        private TaskTemplateWrapper4Wpf Template
        {
            get { return DataContext as TaskTemplateWrapper4Wpf; }
        }

        /// <summary>
        /// A batch file task offers the files chosen before on this computer.
        /// </summary>
        private void UserControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Template != null)
                Template.BatPathes = Config.Instance.DefaultBatFilesPaths.Cast<object>().ToArray();
        }

        /// <summary>
        /// The new task is selected, so that it opens for editing.
        /// </summary>
        public void AddTask(TaskType taskType)
        {
            if (Template == null)
                return;
            Template.AddNewTaskSettingsWrapper(taskType);
            tasks.SelectLast();
        }

        public void DeleteTask(TaskSettingsWrapper taskSettings)
        {
            if (Template != null)
                Template.DeleteTask(taskSettings);
        }
    }
}
