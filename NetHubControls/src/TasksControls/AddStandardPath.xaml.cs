/*
 * Turns the item picked in the args list into a path argument added to the TaskSettingsWrapper in
 * the DataContext, on both selection change and double click.
 */
using System.Windows.Controls;
using System.Windows.Input;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.TasksControls
{
    /// <summary>
    /// Interaction logic for AddStandardPath.xaml
    /// </summary>
    public partial class AddStandardPath : UserControl
    {
        public AddStandardPath()
        {
            InitializeComponent();
        }

        private void PathArgumentsOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AddPath();
        }

        private void PathArgumentsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click adds the selected item again even when the selection has not changed.
            AddPath();
        }

        private void AddPath()
        {
            if (args.SelectedItem == null)
                return;

            // An item with null Content is ignored, yet the Tag string, not the Content, is what
            // gets passed on.
            if((args.SelectedItem as ComboBoxItem).Content == null)
                return;

            var wrapper = this.DataContext as TaskSettingsWrapper;
            if (wrapper == null)
                return;

            wrapper.AddPathArguments((args.SelectedItem as ComboBoxItem).Tag.ToString());
        }
    }
}
