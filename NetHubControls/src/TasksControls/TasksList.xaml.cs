/*
 * Handlers for the list of task settings: each one finds the TaskSettingsWrapper through the
 * sender's DataContext and calls Edit(true) on it when the user picks an FTP account or types an
 * output path. SelectLast and Unselect let the owner move the list view's selection from code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.TasksControls {
    public partial class TasksList : UserControl {
        public ITaskList TaskList { get; set; }

        public TasksList() {
            this.InitializeComponent();
        }

        #region Events

        private void ListViewItemPreviewMouseDown(object sender, MouseButtonEventArgs e) {
        }

        /// <summary>
        /// The hub's FTP accounts arrive after the task's editor is shown, so the list is read
        /// again when it opens.
        /// </summary>
        private void FtpAccountsDropDownOpened(object sender, EventArgs e) {
            // GetBindingExpression returns null when ItemsSource has no binding, and then no
            // refresh is done.
            var binding = BindingOperations.GetBindingExpression((ComboBox)sender, ItemsControl.ItemsSourceProperty);
            if (binding != null)
                binding.UpdateTarget();
        }

        private void FtpAccountsDropDownClosed(object sender, EventArgs e) {
            // Closing the drop-down counts as an edit, even if the same account stays selected.
            SetEdited(sender);
        }

        private void OutputPathTextChanged(object sender, TextChangedEventArgs e) {
            // Only typing changes the task; the text shown at first does not.
            if (((TextBox)sender).IsKeyboardFocusWithin)
                SetEdited(sender);
        }

        /// <summary>
        /// The sender must be a FrameworkElement, or the cast throws; a DataContext of any other
        /// type is ignored.
        /// </summary>
        private static void SetEdited(object sender) {
            var task = ((FrameworkElement)sender).DataContext as TaskSettingsWrapper;
            if (task != null)
                task.Edit(true);
        }

        #endregion

        public void SelectLast() {
            // An empty list keeps its selection; with 3 items, index 2 is selected.
            if (this.listView.Items.Count > 0) {
                this.listView.SelectedIndex = this.listView.Items.Count - 1;
            }
        }

        public void Unselect() {
            this.listView.SelectedItems.Clear();            
        }        

        private void UserControlLoaded(object sender, RoutedEventArgs e) {
        }
    }
}
