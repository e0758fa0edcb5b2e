using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NetHubControls.TasksControls {
    public partial class TasksList : UserControl {
        public ITaskList TaskList { get; set; }

        public TasksList() {
            this.InitializeComponent();
        }

        #region Events

        private void ListViewItemPreviewMouseDown(object sender, MouseButtonEventArgs e) {
        }

        #endregion

        /// <summary>
        /// Selects the last item. Does nothing on an empty list, so SelectedIndex is never set to
        /// -1.
        /// </summary>
        public void SelectLast() {
            if (this.listView.Items.Count > 0) {
                this.listView.SelectedIndex = this.listView.Items.Count - 1;
            }
        }

        /// <summary>
        /// Clears every selected item, so it also works when several are selected.
        /// </summary>
        public void Unselect() {
            this.listView.SelectedItems.Clear();            
        }        

        private void UserControlLoaded(object sender, RoutedEventArgs e) {
        }
    }
}
