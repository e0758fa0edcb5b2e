/*
 * Edits the settings of a task that runs a batch file, bound through the data context. Browsing,
 * which is offered only in the local GUI, sets the chosen file path and records it in the
 * configured list of default batch paths. Picking an argument from the list appends it to the
 * command line as a %name% variable.
 */
namespace NetHubControls.TasksControls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using NetClient.ServiceTypesWpfWrapper;
    using NetControlLibrary;
    using NetControlLibrary.Core;

    public partial class RunBatFileTask : UserControl
    {
        public bool BrowseAvailable { get; private set; }

        public RunBatFileTask()
        {
            InitializeComponent();
            if (!Controller.IsLocalGui)
                browse.Visibility = Visibility.Collapsed;
        }

        private void BrowseButtonClick(object sender, RoutedEventArgs e)
        {
            var t = DataContext as RunBatTaskSettingsWrapper;
            if (t == null)
            {
                return;
            }

            var fileDialog = new System.Windows.Forms.OpenFileDialog();
            
            // Cancelling the dialog leaves the current path unchanged.
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            t.BatFilePath = fileDialog.FileName;
            AddPathToBatFilesPathes(t.BatFilePath);
        }

        private static void AddPathToBatFilesPathes(string path)
        {
            // The stored array is copied to a list, and a path already present leaves the
            // configuration untouched, so duplicates are not added.
            var batFilesPathes = Config.Instance.DefaultBatFilesPaths.ToList();
            if (batFilesPathes.Contains(path))
            {
                return;
            }

            batFilesPathes.Add(path);
            Config.Instance.DefaultBatFilesPaths = batFilesPathes.ToArray();
        }

        private void CommandLineArguments_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var t = DataContext as RunBatTaskSettingsWrapper;
            if (t == null)
                return;
            // The selected item's Tag is wrapped in percent signs and appended after a space, so
            // "a" with tag X gives "a %X%"; Replace collapses each double space into one.
            t.CommandLineArguments = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} %{1}%", t.CommandLineArguments.Trim(), ((ComboBoxItem)args.SelectedItem).Tag).Replace("  ", " ");
        }
    }
}
