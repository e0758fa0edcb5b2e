/*
 * Pairs a settings wrapper with a block control and an edit control, and raises a change
 * notification whenever the wrapper is replaced. GetOverPeriodControl links each toolbar command
 * in its resources to one handler, chosen by the resource key. When records are requested, it
 * copies the selected period onto the IStatisticGrid DataContext and fetches statistics on a
 * thread-pool thread, between progress start and stop calls. Errors are shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using BraleTra.ServiceTypes;
using AuxControls;
namespace NetHubControls.Controls
{
    public class GridSettingItem : ISettingItem, INotifyPropertyChanged
    {
        public static GridSettingItem CreateNewItem(SettingsControlFactory controlFactory, SettingsWpfWrapper sww, bool add)
        {
            // Settings and Added are set first, so the item is already filled in when it is passed
            // to both control constructors.
            GridSettingItem gsi = new GridSettingItem() { Settings = sww, Added = add };
            gsi.BlockControl = new GridBlockControl(controlFactory, gsi, add);
            gsi.EditControl = new GridEditControl(controlFactory, gsi, add);
            return gsi;
        }

        private PropertyChangedEventHandler ch;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Subscribes without a lock. It combines the handler with the last delegate it
                // saw, and stores the result only if ch still holds that delegate. If another
                // thread changed ch in the meantime, CompareExchange returns the newer value and
                // the loop tries again with it.
                PropertyChangedEventHandler tPropertyChanged = ch;
                PropertyChangedEventHandler eventBefore;
                do
                {
                    eventBefore = tPropertyChanged;
                    PropertyChangedEventHandler eventAfter = (PropertyChangedEventHandler)Delegate.Combine(eventBefore, value);
                    tPropertyChanged = Interlocked.CompareExchange(ref ch, eventAfter, eventBefore);
                } while (tPropertyChanged != eventBefore);
            }

            remove
            {
                // Uses the same retry loop as add, but with Delegate.Remove. Removing a handler
                // that was never added leaves the list as it is.
                PropertyChangedEventHandler tPropertyChanged = ch;
                PropertyChangedEventHandler eventBefore;
                do
                {
                    eventBefore = tPropertyChanged;
                    PropertyChangedEventHandler eventAfter = (PropertyChangedEventHandler)Delegate.Remove(eventBefore, value);
                    tPropertyChanged = Interlocked.CompareExchange(ref ch, eventAfter, eventBefore);
                } while (tPropertyChanged != eventBefore);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (ch != null)
            {
                ch(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private SettingsWpfWrapper _settings;
        public SettingsWpfWrapper Settings
        {
            get { return _settings; }
            set
            {
                // The event is raised on every assignment, even when the same wrapper is assigned
                // again.
                _settings = value;
                RaisePropertyChanged("Settings");
            }
        }


        public UserControl BlockControl { get; set; }
        public UserControl EditControl { get; set; }


        public bool Added { get; set; }

    }

    public partial class GetOverPeriodControl : UserControl
    {
        public GetOverPeriodControl()
        {
            InitializeComponent();

            //add commands
            foreach (var key in Resources.Keys)
            {
                // Only resources of type C1ToolbarCommand are bound; all other resources are
                // skipped.
                var c = Resources[key] as C1.WPF.Toolbar.C1ToolbarCommand;
                if (c == null) continue;
                // The key is copied into a local so each handler captures its own key. CanExecute
                // is always true.
                var localKey = key.ToString();

                CommandBindings.Add(new CommandBinding(c,
                   (s, e) => Execute(localKey, e), (s, e) => { e.CanExecute = true; }));
            }
        }
        void Execute(string key, ExecutedRoutedEventArgs e)
        {
            var stGrid = DataContext as IStatisticGrid;
            if (stGrid == null) return;
            try
            {
                // Only "cmdGetRecords" has an action; any other key does nothing.
                switch (key)
                {
                    case "cmdGetRecords":
                        stGrid.Period = timePeriod.DataContext as TimePeriod;
                        // This try block catches only exceptions raised before the work is queued.
                        // Failures inside GetStatistics are handled on the worker thread.
                        GetStatisticAsync(stGrid);
                        break;

                }
            }
            catch (Exception ex)
            {
                UIUtilities.ShowErrorMessageBox(ex.Message);
            }
        }
        void GetStatisticAsync(IStatisticGrid stGrid)
        {
            // StopProgress is in a finally block, so progress ends even when fetching fails. The
            // error box is shown through Dispatcher.Invoke because the worker is not the UI
            // thread.
            ThreadPool.QueueUserWorkItem((o) =>
            {
                stGrid.StartProgress();
                try
                {
                    stGrid.GetStatistics(stGrid.Period);
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() => { UIUtilities.ShowErrorMessageBox(ex.Message); });
                }
                finally
                {
                    stGrid.StopProgress();
                }
            });
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Gives the grid its period as soon as the control loads, before any command runs.
            var stGrid = DataContext as IStatisticGrid;
            if (stGrid == null) return;
            stGrid.Period = timePeriod.DataContext as TimePeriod;
        }
  
    }
}
