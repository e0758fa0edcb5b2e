/*
 * Lists settings items in a grid and runs per-row toolbar commands on them. Toolbar commands
 * declared as resources are bound by their resource key, and Execute picks delete or Rinex editing
 * from that key. The list, refresh and removal all go through the ISettingGrid strategy, so
 * SetStrategy must be called before the control loads or SettingList is read. Newly added rows are
 * expanded and scrolled into view.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using C1.WPF.DataGrid;
using C1.WPF.Toolbar;

using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using NetControlLibrary.Types;
using BraleTra.ServiceTypes;

using NetHubControls;
using NetHubControls.Controls;

namespace NetHubControls.TasksControls {
    /// <summary>
    ///     Interaction logic for TasksGrid.xaml
    /// </summary>
    public partial class TasksGrid: ISettingCollection {
        private bool _loaded;
        private ISettingGrid _settingGrid;
        public SmartCollection<GridSettingItem> SettingList { get { return _settingGrid.SettingList; } }

        public TasksGrid() {
            InitializeComponent();

            foreach (var key in this.Resources.Keys) {
                var cm = this.Resources[key] as C1ToolbarCommand;
                if (cm == null) continue;

                // Each binding keeps its own key string, which is the value Execute switches on.
                var keyStr = key.ToString();
                CommandBindings.Add(new CommandBinding(cm, (sender, args) => Execute(keyStr, args), (sender, args) => args.CanExecute = true));
            }
        }

        private void Execute(string key, ExecutedRoutedEventArgs e) {
            var gridSettingItem = e.Parameter as GridSettingItem;
            // Commands fired without a row item as parameter do nothing.
            if (gridSettingItem == null) return;
            try {
                switch (key) {
                    case "cmdDelete":
                        DeleteSettings(gridSettingItem);
                        break;
                    case "cmdRinex":
                        RinexEdit(gridSettingItem);
                        break;
                }
            } catch (Exception ex) {
                AuxControls.UIUtilities.ShowErrorMessageBox(ex.Message);
            }
        }

        public void SetStrategy(ISettingGrid settingGgrid) {
            _settingGrid = settingGgrid;
        }

        public void DeleteSettings(GridSettingItem item) {
            // Confirmation runs on the UI thread, and the removal starts only after the user
            // agrees.
            if (AuxControls.UIUtilities.ShowConfirmationMessageBox(item.Settings.DeleteConfirmationString) == MessageBoxResult.No) return;
            // The removal runs on a pool thread, so exceptions it throws are not caught by
            // Execute.
            ThreadPool.QueueUserWorkItem(c => _settingGrid.RemoveSetting(item));
        }

        private static void RinexEdit(GridSettingItem gridSettingItem) {
            var preSettings = gridSettingItem.Settings as TaskTemplateWrapper4Wpf;
            // Only task-template settings carry Rinex settings, so other kinds are ignored.
            if (preSettings == null) return;

            var editor = new RinexSettingsWindow(preSettings.RinexSettingsWrapper);
            editor.ShowDialog();
        }

        private void GridSettingsRowsAdded(object sender, DataGridRowsAddedEventArgs e) {
            var grid=sender as C1DataGrid;
            if (grid == null) return;
            foreach (DataGridRow addedRow in e.AddedRows) {
                var item = addedRow.DataItem as GridSettingItem;
                // A row whose data is not a GridSettingItem ends the scan of the remaining added
                // rows.
                if(item == null)break;
                if (item.Added) {
                    addedRow.DetailsVisibility = Visibility.Visible;
                    grid.ScrollIntoView(addedRow.Index, 1);
                }
            }
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e) {
            // The list is fetched once, on the first Loaded event that finds the control visible.
            if (_loaded || !IsVisible) return;
            progress.IsProgress = true;
            _settingGrid.RefreshSettingsList();
            progress.IsProgress = false;
            _loaded = true;
        }
    }
}
