/*
 * Displays radio spectrums from a receiver, either live from an acquisition or loaded from JSON
 * files cached in a per-receiver folder under the app data path. On the first Loaded event it
 * computes that folder, builds navigation over the cached files and adds a cache manipulator
 * control. Starting acquisition asks the receiver to start a radio spectrum, then hooks the
 * current spectrum's initialize, completion and cache events to draw plots and rebuild navigation.
 * Loading a cached file deserializes it on a thread-pool thread and hands it to FileLoaded, which
 * draws it on the UI thread and marks the view as showing cached data.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra;
using BraleTra.ServiceTypes;
using NetClient;
using SpectrumControls;
using LocalResources.Properties;

namespace NetControlLibrary.Views
{
	/// <summary>
	/// Логика ViewRadioSpectrums.xaml
	/// </summary>
    public partial class ViewRadioSpectrums : ISpectrumControl, ICashController, IFileLoader
	{
		private readonly NavigateParams _nav;
        /// <summary>
        /// Replaced each time the cache navigation is rebuilt; Delete, DeleteAll, SavePlots and
        /// GetSaveToName use it without a null check, so Init must have run.
        /// </summary>
        private SpectrumsNavigation                _navigation;
        protected string SpectrumFolder { get; set; }
        
        /// <summary>
        /// Gives AppDataPath\RadioSpectrums\&lt;receiver ID&gt;, e.g. ID "AB12XYZ" gives
        /// "...\RadioSpectrums\AB12XYZ"; the folder is empty when receiver or static info is
        /// missing.
        /// </summary>
        private void SetSpectrumFolder()
        {
            if (_nav.ReceiverInfo == null || _nav.ReceiverInfo.StaticInfo == null)
            {
                SpectrumFolder = string.Empty;
                return;
            }

            SpectrumFolder = Path.Combine(Path.Combine(Config.AppDataPath,
                                                       "RadioSpectrums"),
                                          _nav.ReceiverInfo.StaticInfo.RcSettings.ID);            
        }
        
		public ViewRadioSpectrums(NavigateParams nav)
		{
			_nav = nav;
            InitializeComponent();
            // Cleared so children do not inherit an outer data context; only StatusGrid is bound,
            // to the receiver info.
            DataContext = null;
            modemDrivers.ItemsSource = new[] {'a', 'b', 'c', 'd'};

            StatusGrid.DataContext = _nav.ReceiverInfo;
		}

        /// <summary>
        /// Makes Init run only on the first Loaded event, although the control can be loaded again.
        /// </summary>
        private bool _inited;
        
	    public void Init()
        {
            SetNewCashNavigation();
            cashManipulator.Content = new CashManipulatorControl(this);
            (cashManipulator.Content as CashManipulatorControl).HideSaveToFile();
            _inited = true;
        }

        /// <summary>
        /// Инициализация радиоспектров
        /// </summary>
        private void InitSpectrums()
        {
            Clear();
            // The plot takes its points from the receiver's current spectrum; each call subscribes
            // to that spectrum's events again.
            RadioSpectrum.Init(_nav.ReceiverInfo.CurrentRadioSpectrum.SpectrumPoints);
            _nav.ReceiverInfo.CurrentRadioSpectrum.Initialize += OnInitializing;
            _nav.ReceiverInfo.CurrentRadioSpectrum.SpectrumCompleted += SpectrumCompleted;
            _nav.ReceiverInfo.CurrentRadioSpectrum.CashCompleted += CashCompleted;
            RadioSpectrum.StartDate = _nav.ReceiverInfo.CurrentRadioSpectrum.SpectrumDate;
            RadioSpectrum.SetStatus(null);
            RadioSpectrum.SetDate(DateTime.UtcNow);
            // The navigation label is reset to "..." only when cache navigation already exists.
            var nc = navigation.Content as NavigationControl;
            if (nc != null && _navigation != null)
            {
                nc.SetText("...");    
            }
            
        }

        private void OnInitializing(object sender, EventArgs eventArgs)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Event arguments of any other type are ignored; drawing errors are logged
                    // instead of thrown.
                    var args = eventArgs as RadioParamsEventArgs;
                    if (args != null)
                    {
                        RadioSpectrum.InitDyn(args.RadioParams, args.MaxSpectrum, args.MeanSpectrum);
                    }
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
            }));
        }
        
        public void SetNewCashNavigation()
        {
            // Runs synchronously on the UI thread: it clears the plot, builds new navigation over
            // SpectrumFolder, wraps it in a NavigationControl and loads the current entry.
            Dispatcher.Invoke(new Action(()=>
                {
                    Clear();
                    _navigation = new SpectrumsNavigation(this, SpectrumFolder);
                    navigation.Content = new NavigationControl(_navigation);
                    _navigation.LoadCurrent();
                }));            
            
        }

        public void SetNewCashNavigation(int number)
        {           
            Dispatcher.Invoke(new Action(()=>
                {
                    Clear();
                    // Passes number to the navigation; Delete calls this with the number of the
                    // entry it just removed.
                    _navigation = new SpectrumsNavigation(this, SpectrumFolder, number);
                    navigation.Content = new NavigationControl(_navigation);
                    _navigation.LoadCurrent();
                }));
            
        }

        private void UpdateCashNavigation()
        {
            // Unlike SetNewCashNavigation, this neither clears the plot nor loads an entry, so a
            // live spectrum stays drawn while the file list refreshes.
            Dispatcher.Invoke(new Action(()=>
                {
                    _navigation = new SpectrumsNavigation(this, SpectrumFolder);
                    navigation.Content = new NavigationControl(_navigation);
                }));
            
        }
        
        public void Delete()
        {
            if (_navigation.CurrentPath() == null)
            {
                return;
            }
            
            var number = _navigation.CurrentNumber();
            // Entry number 0 deletes the whole folder through DeleteAll.
            if (number == 0)
            {
                DeleteAll();
                return;
            }

            // The file is deleted only when cached data was loaded; navigation is rebuilt either
            // way.
            if (Cashed)
            {
                UIUtilities.DeleteFileWithConfirmation(_navigation.CurrentPath());
            }
            
            SetNewCashNavigation(number);
        }

        /// <summary>
        /// Set true by FileLoaded; nothing here sets it back to false.
        /// </summary>
        protected bool Cashed { get; set; }

        public void DeleteAll()
        {
            if (_navigation.CurrentPath() == null)
            {
                return;
            }

            // Deletes the whole receiver folder after confirmation, then rebuilds navigation from
            // scratch.
            UIUtilities.DeleteFolderWithConfirmation(SpectrumFolder,  _nav.ReceiverInfo.StaticInfo.RcSettings.ID);
            SetNewCashNavigation();
        }

        public void SavePlots()
        {
            if (_navigation.CurrentPath() == null)
            {
                return;
            }

            // Does nothing without a current entry; the name comes from GetSaveToName.
            RadioSpectrum.SavePlots(GetSaveToName());
        }

        public void SaveToFile()
        {
        }

        public void SaveAll()
        {
        }
        
        
        /// <summary>
        /// Метод останавливает процедуру получения данных с радиста
        /// </summary>
        private void StopSpectrums()
        {
            // A stop is sent only while the receiver reports a connection.
            if (!_nav.ReceiverInfo.StatusInfo.Connected)
            {
                return;
            }

            _nav.ReceiverInfo.StopRadioSpectrum();
        }
        
        /// <summary>
        /// Метод обновляет панель навигации для сохраненных данных
        /// </summary>
        private void CashCompleted(object sender, EventArgs e)
        {
            // UpdateCashNavigation itself goes through the dispatcher; on the UI thread that
            // nested Invoke runs directly.
            Dispatcher.Invoke(new Action(UpdateCashNavigation));
        }


        #region Spectrum Event

        /// <summary>
        /// Метод который вызывается при заверщении процедуры получения данных с радиста
        /// </summary>
        private void SpectrumCompleted(object sender, SpectrumEventArgs e)
        {
            // Only Initialize is detached, so later initialize events from this spectrum do not
            // redraw; the completion and cache handlers stay attached.
            _nav.ReceiverInfo.CurrentRadioSpectrum.Initialize -= OnInitializing;
            Dispatcher.Invoke(new Action(RadioSpectrum.SetMaxY));            
        }
        #endregion

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // The folder is recomputed on every load, before Init, so the first navigation is
            // built over it.
            SetSpectrumFolder();
            if (!_inited)
            {
                Init();
            }
        }

        private void UserControlUnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void SpectrumsMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        #region EventHandlers

        private void StopSpectrumsClick(object sender, RoutedEventArgs e)
        {
            // Aborted works as a guard so repeated clicks send only one stop; it is set even when
            // the receiver is not connected.
            if (_nav.ReceiverInfo.CurrentRadioSpectrum == null || _nav.ReceiverInfo.CurrentRadioSpectrum.Aborted) return;
            _nav.ReceiverInfo.CurrentRadioSpectrum.Aborted = true;
            StopSpectrums();
        }

        #endregion

        private void ForceSpectrumClick(object sender, RoutedEventArgs e)
        {
            if (!_nav.ReceiverInfo.StatusInfo.Connected)
            {
                return;
            }

            // The spectrum is started first; InitSpectrums then reads CurrentRadioSpectrum from
            // the receiver and hooks its events.
            _nav.ReceiverInfo.StartRadioSpectrum(_nav.Client.WcfClient, Dispatcher, SpectrumFolder, false);
            InitSpectrums();
        }

        private void PropertiesClick(object sender, RoutedEventArgs e)
        {
            // Returns silently if no parent window or "NavigatePanel" is found; otherwise it opens
            // this receiver's modem page.
            var window = UiHelper.GetParentWindow(this);
            if (window == null)
            {
                return;
            }

            var panel = UiHelper.FindChild<UserControl>(window, "NavigatePanel") as INavigatePanel;
            if (panel == null)
            {
                return;
            }
            
            panel.NavigateToParams(_nav.ReceiverInfo.StaticInfo.uuid, "Modems", "Modem " + _nav.ReceiverInfo.ModemDriver);
        }

        #region IFileLoader impl.

        public void FileLoaded(ReceiverSpectrumBase receiverSpectrum)
        {
            // Called from the loader's worker thread, so drawing is marshalled to the UI thread.
            Dispatcher.Invoke(new Action(() => RadioSpectrum.ShowPlots(receiverSpectrum as ReceiverRadioSpectrum)));
            Cashed = true;
        }

        #endregion

        #region ICashController members
        
        public void SavePlots(string folder)
        {
            // Same name as the parameterless SavePlots, but without the current-entry check.
            RadioSpectrum.SavePlots(GetSaveToName());
        }

        public string GetSaveToName()
        {
            var path = _navigation.CurrentPath();
            var name = string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                name = Path.GetFileName(path);
            }

            var id = _nav.ReceiverInfo.StaticInfo.RcSettings.ID;
            // The ID is cut to four characters, e.g. "AB12XYZ" with path ".../spec_01.json" gives
            // "AB12_spec_01.json"; with no current path the result is "AB12_".
            if (!string.IsNullOrEmpty(id) && id.Length > 4)
            {
                id = id.Substring(0,4);
            }
            
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", id, name);
        }

        #endregion

        #region ISpectrumControl members

        public void Clear()
        {
            RadioSpectrum.Clear();
        }

        public void AddHarmonic(DoubleOption harmonic)
        {
            
        }

        public void InitHarmonics(DoubleOption[] harmonics)
        {
            
        }

        #endregion

        #region IFileloader implementation
        
        public void LoadFromFile(string filePath)
        {
            try
            {
                // The loading status is set on the calling thread before the work is queued.
                _nav.ReceiverInfo.RadioSpectrumStatus.SetMessage(LocalResources.Properties.Resources.LoadingFromCashString);
                _nav.ReceiverInfo.RadioSpectrumStatus.SetStatus(EventCode.ContentLoadingOk.ToString());
                ThreadPool.QueueUserWorkItem(a =>
                    {
                        try
                        {
                            var loaded = BraleTra.ServiceTypes.Utilities.JsonDeserializeFromFile(typeof (ReceiverRadioSpectrum), filePath) as
                                         ReceiverRadioSpectrum;
                            // A non-empty LastSpectrum replaces Spectrums, so the plot shows the
                            // last spectrum.
                            if (loaded != null && loaded.LastSpectrum != null && loaded.LastSpectrum.Length>0)
                            {
                                loaded.Spectrums = loaded.LastSpectrum;
                            }
                            FileLoaded(loaded);
                            // Sets the worker's UI culture to the configured locale before the
                            // localized status strings are read.
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
                            _nav.ReceiverInfo.RadioSpectrumStatus.SetMessage(LocalResources.Properties.Resources.LoadedFromCashString);
                            _nav.ReceiverInfo.RadioSpectrumStatus.SetStatus(EventCode.DataLoadedFromFile.ToString());
                        }
                        catch (Exception ex)
                        {
                            // Errors on the worker are reported through the spectrum status; the
                            // outer catch covers only queuing and the first messages.
                            _nav.ReceiverInfo.RadioSpectrumStatus.SetMessage(ex);
                        }    
                    }); 


            }
            catch (Exception e)
            {
                _nav.ReceiverInfo.RadioSpectrumStatus.SetMessage(e);
            }
        }
        #endregion
	}
}
