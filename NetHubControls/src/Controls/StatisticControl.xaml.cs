/*
 * Binds the toolbar commands declared in the control's resources to one dispatcher, which acts
 * only when the data context is a statistics grid. The commands clear all records, print the grid,
 * or export it for the current period. Clearing asks for confirmation first. It then runs the
 * clear and a reload on a thread-pool thread between start and stop progress calls, and sends any
 * error back to the UI thread for display.
 */
namespace NetHubControls.Controls
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using AuxControls;
    using C1.WPF;
    using C1.WPF.DataGrid;
    using C1.WPF.Toolbar;
    using LocalResources.Properties;

    public partial class StatisticControl : UserControl
    {
        public StatisticControl()
        {
            this.InitializeComponent();
            // Each command found among the resources gets a binding that can always execute;
            // keyStr is captured per iteration so each handler passes its own resource key.
            foreach (var key in Resources.Keys)
            {
                if (this.Resources[key] is C1ToolbarCommand)
                {
                    var keyStr = key.ToString();
                    var cmd = this.Resources[key] as C1ToolbarCommand;
                    CommandBindings.Add(
                        new CommandBinding((ICommand)cmd, (s, e) => Execute(keyStr, e), (s, e) => { e.CanExecute = true; }));
                }
            }
        }

        private void Execute(string key, ExecutedRoutedEventArgs e)
        {
            var stGrid = DataContext as IStatisticGrid;
            if (stGrid == null)
                return;
            try
            {
                // Keys other than these three do nothing.
                switch (key)
                {
                    case "cmdClearAll":
                        ClearAll(stGrid);
                        break;
                    case "cmdPrint":
                        stGrid.Grid.Print("test.txt", ScaleMode.PageWidth, new Thickness(50, 100, 50, 50), 100);
                        break;
                    case "cmdExport":
                        stGrid.ExcelExport(stGrid.Period);
                        break;
                }
            }
            catch (Exception ex)
            {
                UIUtilities.ShowErrorMessageBox(ex.Message);
            }
        }

        public void ClearAll(IStatisticGrid stGrid)
        {
            // Answering No cancels before any progress is started.
            if (UIUtilities.ShowConfirmationMessageBox(stGrid.AllDeleteConfirmation, LocalResources.Properties.Resources.LogClearString) == MessageBoxResult.No)
                return;

            stGrid.StartProgress();
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {
                    stGrid.ClearAll();
                    stGrid.GetStatistics(stGrid.Period);
                }
                catch (Exception ex)
                {
                    // The error box goes through the dispatcher because this handler runs off the
                    // UI thread.
                    Dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
                }
                finally
                {
                    stGrid.StopProgress();
                }
            });
        }
    }
}
