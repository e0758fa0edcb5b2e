/*
 * Turns each entry of the add menu into a task added to TaskList. The constructor gives every menu
 * item a routed command handled by this toolstrip, and Execute maps the item's Tag to a TaskType;
 * TaskList must be assigned before any item is used.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraleTra.ServiceTypes;
using Brushes = System.Windows.Media.Brushes;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// Interaction logic for TaskToolstrip.xaml
    /// </summary>
    public partial class TaskToolstrip
    {
        public ITaskList TaskList { get; set; }

        public TaskToolstrip()
        {
            InitializeComponent();

            // OfType keeps only direct MenuItem children, so separators and other entries get no
            // command and nested submenu items are not wired.
            foreach (var item in addMenu.Menu.Items.OfType<System.Windows.Controls.MenuItem>())
            {
                // Each menu item gets its own command, bound to this toolstrip, and it can always
                // execute.
                item.Command = new RoutedCommand();
                var menu = item;
                // Each handler reads the Tag of its own item, so the Tag string, not the header
                // text, decides the task.
                CommandBindings.Add(new CommandBinding(item.Command, (s, e) => Execute(menu.Tag.ToString()), (s, e) => e.CanExecute = true));
            }
        }

        private void Execute(string text)
        {
            switch (text)
            {
                case "Save":
                    TaskList.AddTask(TaskType.Save);
                    break;
                case "SaveToFtp":
                    TaskList.AddTask(TaskType.FtpUpload);
                    break;
                case "RunButFile":
                    TaskList.AddTask(TaskType.RunBatFile);
                    break;
                default:
                    // A Tag with no matching case adds no task and only shows its text.
                    MessageBox.Show(text);
                    break;
            }
        }
    }
}
