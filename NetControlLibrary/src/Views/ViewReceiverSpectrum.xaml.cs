/*
 * A WPF view that runs and shows spectrum tests for the receiver in Nav and browses results cached
 * in a per-receiver folder. On load it chooses SpectrumFolder, sets up harmonics, and builds a
 * SpectrumsNavigation over that folder. When a test starts, by the user or automatically, the view
 * subscribes to the current test's events and updates the Spectrums control through
 * Dispatcher.Invoke. The public Delete, DeleteAll, SavePlots, SaveToFile, SaveAll and LoadFromFile
 * act on the selected cached item or the whole folder. _freezenStatuses makes the receiver's
 * conditions and devices be written into the display once per test run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AuxControls;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetClient;
using NetControlLibrary.Core;
using SpectrumControls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewReceiverSpectrum.xaml
    /// </summary>
    public partial class ViewReceiverSpectrum : ICashController, IFileLoader
    {
        /// <summary>
        /// Folder holding this receiver's cached spectrum files; it stays empty when receiver info
        /// is not available.
        /// </summary>
        private string SpectrumFolder { get; set; }

        /// <summary>
        /// The default is AppDataPath\Spectrums\&lt;receiver ID&gt;, e.g. "C:\data\Spectrums\R1".
        /// Outside the net view a non-empty hub DefaultSpectrumPath replaces it. The path becomes
        /// DefaultSpectrumPath\&lt;receiver name&gt; when SeparateBySpectrum is exactly
        /// "%RECEIVER_NAME%", and DefaultSpectrumPath\&lt;receiver ID&gt; otherwise.
        /// </summary>
        private void SetSpectrumFolder()
        {
            if (Nav.ReceiverInfo == null || Nav.ReceiverInfo.StaticInfo == null)
            {
                SpectrumFolder = string.Empty;
                return;
            }

            SpectrumFolder = System.IO.Path.Combine(
            System.IO.Path.Combine(Config.AppDataPath, "Spectrums"), Nav.ReceiverInfo.StaticInfo.RcSettings.ID);

            if (Controller.IsNetView)
                return;

            if (string.IsNullOrEmpty(Nav.Client.HubParams.HubSettings.DefaultSpectrumPath))
                return;

            // If reading the hub settings throws, the exception is logged and the assignment never
            // happens, so the AppData default set above remains.
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 try
                                                 {
                                                     SpectrumFolder = Nav.Client.HubParams.HubSettings.SeparateBySpectrum == "%RECEIVER_NAME%"
                                                         ? System.IO.Path.Combine(Nav.Client.HubParams.HubSettings.DefaultSpectrumPath,
                                                                              Nav.ReceiverInfo.StaticInfo.Name)
                                                         : System.IO.Path.Combine(Nav.Client.HubParams.HubSettings.DefaultSpectrumPath,
                                                                                  Nav.ReceiverInfo.StaticInfo.RcSettings.ID);
                                                 }
                                                 catch (Exception exception) { Log.Write(exception); }
                                             }));
        }

        private const string Title = "Test";

        public NavigateParams Nav;
        /// <summary>
        /// Set once conditions and devices have been pushed to the display for the current run;
        /// InitSpectrums clears it so each new test snapshots again, and handlers retry while it is
        /// false.
        /// </summary>
        private bool _freezenStatuses;

        private SpectrumsNavigation _navigation;
        /// <summary>
        /// Harmonics applied to the displayed spectra; InitHarmonicControl takes them from Config
        /// in the net view and from hub settings otherwise.
        /// </summary>
        private DoubleOption[] _harmonics;

        public ViewReceiverSpectrum(NavigateParams nav)
        {
            Nav = nav;
            InitializeComponent();

            // The net view shows the harmonics text area and hides the check box; the other view
            // does the reverse.
            if (!Controller.IsNetView)
            {
                harmonicsText.Visibility = Visibility.Collapsed;
            }
            else
            {
                harmonicsCheck.Visibility = Visibility.Collapsed;
            }

            NaverValue.ItemsSource = Nav.ReceiverInfo.NAverRange;
            ModeValue.ItemsSource = Enum.GetValues(typeof(SpectrumMode));
            StatusGrid.DataContext = Nav.ReceiverInfo;

            filter.Content = new FilterControl(Spectrums);

            Nav.ReceiverInfo.AutoTestStart += AutoTestStartHandler;
        }

        /// <summary>
        /// If an automatic test starts while the view is not loaded, clearing _inited makes the
        /// next load run Init again instead of only reapplying harmonics; when loaded, the view
        /// attaches to the new test at once.
        /// </summary>
        private void AutoTestStartHandler(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 if (!IsLoaded)
                                                 {
                                                     _inited = false;
                                                     return;
                                                 }

                                                 InitSpectrums();
                                             }));
        }

        private bool _inited;

        /// <summary>
        /// Does nothing while a test is running, so the live display is not cleared. Otherwise it
        /// rebuilds navigation over SpectrumFolder and installs the cache control bound to this
        /// view. When no title is set it proposes the next number, e.g. 3 navigation items give
        /// "Test_4".
        /// </summary>
        public void Init()
        {
            if (Nav.ReceiverInfo.CurrentSpectrumTest != null &&
                Nav.ReceiverInfo.CurrentSpectrumTest.IsStarted)
                return;

            SetNewCashNavigation();

            cashManipulator.Content = new CashManipulatorControl(this);

            if (_navigation != null && string.IsNullOrEmpty(Nav.ReceiverInfo.SpectrumTestTitle))
            {
                Nav.ReceiverInfo.SpectrumTestTitle = "Test_" + (_navigation.Count() + 1);
            }

            _inited = true;
        }

        private void InitHarmonicControl()
        {
            if (Controller.IsNetView)
            {
                _harmonics = Config.Instance.Harmonics;
                harmonicsControl.Content = new HarmonicsControl(this.Spectrums, _harmonics);
            }
            else
            {
                _harmonics = Nav.Client.HubParams.HubSettings.Harmonics;
            }
        }

        private void ForceSpectrumClick(object sender, RoutedEventArgs e)
        {
            ForceSpectrum();   
        }

        /// <summary>
        /// Ignored when disconnected. InitSpectrums must come after StartSpectrumTest because it
        /// subscribes to whatever CurrentSpectrumTest is at that moment.
        /// </summary>
        private void ForceSpectrum()
        {
            if (!Nav.ReceiverInfo.StatusInfo.Connected)
                return;

            Nav.ReceiverInfo.StartSpectrumTest(Nav.Client.WcfClient, Dispatcher, SpectrumFolder, false);
            InitSpectrums();
        }

        /// <summary>
        /// Clears the display and resets the freeze flag, then subscribes to the current test's
        /// four events. It shows the current UTC time as a placeholder until OnInitialized or
        /// SpectrumCompleted supplies the test's own date. The navigation text reads "..." while
        /// the run is in progress.
        /// </summary>
        private void InitSpectrums()
        {
            Spectrums.Clear();
            _freezenStatuses = false;
            Nav.ReceiverInfo.CurrentSpectrumTest.Initialized += OnInitialized;
            Nav.ReceiverInfo.CurrentSpectrumTest.OnMax += OnMax;
            Nav.ReceiverInfo.CurrentSpectrumTest.SpectrumCompleted += SpectrumCompleted;
            Nav.ReceiverInfo.CurrentSpectrumTest.CashCompleted += CashCompleted;

            Spectrums.SetTitle(Nav.ReceiverInfo.SpectrumTestTitle);
            Spectrums.SetDate(DateTime.UtcNow);
            FreezeStatuses();

            var navigationControl = navigation.Content as NavigationControl;
            if (navigationControl != null && _navigation != null)
                navigationControl.SetText("...");
        }

        /// <summary>
        /// Unsubscribes itself after the first call, so SetMax runs once per test.
        /// </summary>
        private void OnMax(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() => { Spectrums.SetMax(); }));
            Nav.ReceiverInfo.CurrentSpectrumTest.OnMax -= OnMax;
        }

        /// <summary>
        /// Sets up the live display from the test's data arrays and averaging count. It also
        /// retries the status snapshot if conditions were not available when the test started.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() => 
                                             {
                                                 Spectrums.InitDyn((SpectrumData[])Nav.ReceiverInfo.CurrentSpectrumTest.SpectrumDatas,
                                                                   Nav.ReceiverInfo.SpectrumTestNAver);
                                                 SetDate();

                                                 if (!_freezenStatuses)
                                                     FreezeStatuses();
                                             }));
        }

        /// <summary>
        /// Rebuilds navigation so a newly written cache file appears, without clearing the spectra
        /// or loading an item as SetNewCashNavigation does.
        /// </summary>
        private void CashCompleted(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(UpdateCashNavigation));
        }

        /// <summary>
        /// In the net view a data error only shows a message and skips post-processing; outside the
        /// net view a data error is processed like a normal completion.
        /// </summary>
        private void SpectrumCompleted(object sender, SpectrumEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 if (e.DataError && Controller.IsNetView)
                                                 {
                                                     Dispatcher.Invoke(
                                                         new Action(() => 
                                                                        UIUtilities.ShowInfoMessageBox(String.Format(CultureInfo.CurrentUICulture, LocalResources.Properties.Resources.SpectrumsChannelString, Environment.NewLine))));
                                                     return;
                                                 }

                                             	if(!_freezenStatuses)
                                                    FreezeStatuses();

                                                 Spectrums.SetTitle(Nav.ReceiverInfo.SpectrumTestTitle);
                                                 SetDate();
                                                 PostProcess();
                                             }));
        }

        private void PostProcess()
        {
            // PostProcess runs before InitHarmonics, so harmonics are placed on the processed
            // spectra.
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 Spectrums.PostProcess();
                                                 Spectrums.InitHarmonics(_harmonics);
                                             }));
        }

        private void FreezeStatuses()
        {
            // A missing condition, an asiq_freq of zero or missing devices means there is nothing
            // to show yet; the flag stays false so later events try again.
            if (Nav.ReceiverInfo.StatusInfo.SpectrumCondition == null ||
                Math.Abs(Nav.ReceiverInfo.StatusInfo.SpectrumCondition.asiq_freq - 0d) < Double.Epsilon ||
                Nav.ReceiverInfo.StatusInfo.Devices == null) 
                return;

            _freezenStatuses = true;

            var conditions = Nav.ReceiverInfo.StatusInfo.SpectrumCondition.Copy();
            // The displayed averaging count is the test's NAver, not the value in the receiver's
            // status condition.
            conditions.n_aver = Nav.ReceiverInfo.SpectrumTestNAver;

            Device[] devices = Nav.ReceiverInfo.StatusInfo.Devices.Select(device => device.Copy()).ToArray();

            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 Spectrums.SetStatus(conditions, devices);
                                             }));
        }

        private void SetDate()
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 Spectrums.SetDate(
                                                     Nav.ReceiverInfo.CurrentSpectrumTest.SpectrumDate);
                                             }));
        }

        /// <summary>
        /// Clears the display, replaces navigation and its control, then loads the navigation's
        /// current item.
        /// </summary>
        public void SetNewCashNavigation()
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 Spectrums.Clear();
                                                 _navigation = new SpectrumsNavigation(this, SpectrumFolder);
                                                 navigation.Content = new NavigationControl(_navigation);
                                                 _navigation.LoadCurrent();
                                             }));
        }

        /// <summary>
        /// Same as the parameterless version, but passes a number to the navigation; Delete uses it
        /// with the number of the item it just removed.
        /// </summary>
        public void SetNewCashNavigation(int number)
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 Spectrums.Clear();
                                                 _navigation = new SpectrumsNavigation(this, SpectrumFolder, number);
                                                 navigation.Content = new NavigationControl(_navigation);
                                                 _navigation.LoadCurrent();
                                             }));
        }

        private void UpdateCashNavigation()
        {
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 _navigation = new SpectrumsNavigation(this, SpectrumFolder);
                                                 navigation.Content = new NavigationControl(_navigation);
                                             }));
        }

        /// <summary>
        /// Nothing happens without a selected path. Number 0 means the whole folder is deleted
        /// through DeleteAll. Otherwise the file is deleted, after confirmation, only when the
        /// display is showing cached data, and navigation is rebuilt with that number either way.
        /// </summary>
        public void Delete()
        {
            if (_navigation.CurrentPath() == null)
                return;
            var number = _navigation.CurrentNumber();

            if (number == 0)
            {
                DeleteAll();
                return;
            }

            if (Spectrums.Cashed)
                UIUtilities.DeleteFileWithConfirmation(_navigation.CurrentPath());

            SetNewCashNavigation(number);
        }

        /// <summary>
        /// Deletes the entire SpectrumFolder after confirmation, passing the receiver ID, then
        /// rebuilds navigation from scratch.
        /// </summary>
        public void DeleteAll()
        {
            if (_navigation.CurrentPath() == null)
                return;
            UIUtilities.DeleteFolderWithConfirmation(SpectrumFolder, Nav.ReceiverInfo.StaticInfo.RcSettings.ID);
            SetNewCashNavigation();
        }

        public void SavePlots()
        {
            if (_navigation.CurrentPath() == null)
                return;
            Spectrums.SavePlots(GetSaveToName());
        }

        /// <summary>
        /// Hands the selected cache file to UIUtilities.SaveToFile with the default name from
        /// GetSaveToName and an .spm filter; nothing happens with no selection.
        /// </summary>
        public void SaveToFile()
        {
            var spName = _navigation.CurrentPath();
            if (string.IsNullOrEmpty(spName))
                return;

            var saveFileName = GetSaveToName();

            UIUtilities.SaveToFile(spName, saveFileName, "Spm file|*.spm");
        }

        /// <summary>
        /// Copies the whole folder only when an item is selected and the folder exists on disk.
        /// </summary>
        public void SaveAll()
        {
            if (_navigation.CurrentPath() == null)
                return;
            if (!System.IO.Directory.Exists(SpectrumFolder))
                return;

            UIUtilities.CopyFolderContentToFolder(SpectrumFolder);
        }

        /// <summary>
        /// Builds "&lt;first 4 chars of receiver ID&gt;_&lt;cache file name&gt;". For example ID
        /// "ABCDEFG" with path "...\sp_12.spm" gives "ABCD_sp_12.spm". An ID of 4 chars or fewer is
        /// kept whole, and an empty selection gives "ABCD_".
        /// </summary>
        public string GetSaveToName()
        {
            var spName = _navigation.CurrentPath();
            var spFileName = string.Empty;

            if (!string.IsNullOrEmpty(spName))
                spFileName = System.IO.Path.GetFileName(spName);

            var rcId = Nav.ReceiverInfo.StaticInfo.RcSettings.ID;

            if (!string.IsNullOrEmpty(rcId) && rcId.Length > 4)
            {
                rcId = rcId.Substring(0, 4);
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}",
                                 rcId, spFileName);
        }

        /// <summary>
        /// The order matters. The folder is set before Init builds navigation over it, and
        /// harmonics are read before Init or InitHarmonics use them. Firmware older than the 3, 5
        /// check disables mode selection and hides Stop. The first load runs Init and later loads
        /// only reapply harmonics. Finally, if an automatic test is already running, the view
        /// reattaches to it.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            SetSpectrumFolder();
            Nav.ReceiverInfo.GuiTestMode = true;
            if (!Nav.ReceiverInfo.CheckFw(3, 5))
            {
                ModeValue.IsEnabled = false;
                StopButton.Visibility = Visibility.Collapsed;
            }

            InitHarmonicControl();

            if (!_inited)
                Init();
            else
            {
                InitHarmonics();
            }

            if (Nav.ReceiverInfo.CurrentSpectrumTest == null) return;

            if (!Nav.ReceiverInfo.CurrentSpectrumTest.IsAuto || !Nav.ReceiverInfo.CurrentSpectrumTest.IsStarted)
                return;

            InitSpectrums();
        }

        /// <summary>
        /// Reapplies harmonics on a repeated load; the guard returns only when no cached item is
        /// selected while harmonics are set.
        /// </summary>
        private void InitHarmonics()
        {
            if (_navigation.CurrentPath() == null && _harmonics != null)
                return;

            Spectrums.InitHarmonics(_harmonics);
        }

        /// <summary>
        /// The net view saves harmonics back to Config. GuiTestMode stays on while a test is
        /// running, so leaving the view does not interrupt it.
        /// </summary>
        private void UserControlUnLoaded(object sender, RoutedEventArgs e)
        {
            if (Controller.IsNetView)
            {
                Config.Instance.Harmonics = _harmonics;
            }

            if (Nav.ReceiverInfo.CurrentSpectrumTest != null &&
                Nav.ReceiverInfo.CurrentSpectrumTest.IsStarted)
                return;

            Nav.ReceiverInfo.GuiTestMode = false;
        }

        /// <summary>
        /// Opens a separate plots window for the selected cache file with the current harmonics;
        /// nothing happens without navigation or a selection.
        /// </summary>
        private void SpectrumsMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(_navigation == null || string.IsNullOrEmpty(_navigation.CurrentPath()))
                return;

            var spectrumPlotsWindow = new SpectrumPlotsWindow();
            spectrumPlotsWindow.Init(_navigation.CurrentPath(), _harmonics);
            spectrumPlotsWindow.Show();
        }

        private void StopSpectrumsClick(object sender, RoutedEventArgs e)
        {
            if (Nav.ReceiverInfo.StatusInfo.Connected)
                Nav.ReceiverInfo.StopSpectrumTest();
        }

        /// <summary>
        /// The check box handlers map checked and unchecked to showing or hiding AGC, harmonics and
        /// mid curves on the display.
        /// </summary>
        private void ShowAgcChecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowAgc(true);
        }

        private void ShowAgcUnchecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowAgc(false);
        }

        private void ShowHarmChecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowHarm(true);
        }

        private void ShowHarmUnchecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowHarm(false);
        }

        private void ShowMidChecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowMid(true);
        }

        private void ShowMidnchecked(object sender, RoutedEventArgs e)
        {
            Spectrums.ShowMid(false);
        }

        /// <summary>
        /// Marks the status as loading, then deserializes the JSON file on a thread-pool thread so
        /// the caller is not blocked. On success the spectrum goes to Spectrums.FileLoaded, the
        /// status becomes "loaded", and harmonics are reapplied when any exist. Errors inside the
        /// worker are reported through the status message. The outer catch only covers the status
        /// calls and queuing.
        /// </summary>
        public void LoadFromFile(string filePath)
        {
            WaitCallback loadSpectrumFromFile = null;
            try
            {
                Nav.ReceiverInfo.SpectrumStatus.SetMessage(LocalResources.Properties.Resources.LoadingFromCashString);
                Nav.ReceiverInfo.SpectrumStatus.SetStatus(EventCode.NotConnected.ToString());

                if (loadSpectrumFromFile == null)
                    loadSpectrumFromFile = ((a) =>
                    {
                        try
                        {
                            var recSpectr =
                                               Utilities.JsonDeserializeFromFile(
                                               typeof(ReceiverSpectrum), filePath) as ReceiverSpectrum;

                            Spectrums.FileLoaded(recSpectr);

                            // Sets the worker thread's UI culture from the configured locale so
                            // the resource string read next is in that language.
                            System.Threading.Thread.CurrentThread.CurrentUICulture =
                                new System.Globalization.CultureInfo(BraleTra.Config.Instance.CurrentLocale);

                            Nav.ReceiverInfo.SpectrumStatus.SetMessage(LocalResources.Properties.Resources.LoadedFromCashString);
                            Nav.ReceiverInfo.SpectrumStatus.SetStatus(EventCode.Connected.ToString());

                            if (_harmonics != null && _harmonics.Length > 0)
                            {
                                Spectrums.InitHarmonics(_harmonics);
                            }
                        }
                        catch (Exception exception)
                        {
                            Nav.ReceiverInfo.SpectrumStatus.SetMessage(exception);
                        }
                    });

                System.Threading.ThreadPool.QueueUserWorkItem(loadSpectrumFromFile);
            }
            catch (Exception exception)
            {
                Nav.ReceiverInfo.SpectrumStatus.SetMessage(exception);
            }
        }
    }
}
