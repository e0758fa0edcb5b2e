/*
 * Shows live statistics text from a receiver client and can append each received line to a file.
 * Init stores the navigation parameters, fills the connection list from the receiver's status and
 * subscribes to property changes on the receiver and on the client data. Each "Statistic" change
 * is trimmed and added to a rich text box that keeps at most 200 paragraphs. The start/stop button
 * checks the selected connection and job, then calls the client's start or stop on a thread-pool
 * thread while the control is disabled. Setting LogPath also stores its directory in Config as the
 * last statistics location.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Input;
using BraleTra;
using NetControlLibrary.Core;
using NetClient;
using BraleTra.ServiceTypes;
using System.Windows;
using System.Windows.Controls;
using LocalResources.Properties;
using AuxControls;


namespace NetControlLibrary.Views.Controls
{
    /// <summary>
    /// Interaction logic for RealtimeLoggingControl.xaml
    /// </summary>
    public partial class RealtimeLoggingControl : INotifyPropertyChanged
    {
        /// <summary>
        /// SetConnections clears and refills this collection in place instead of replacing it, so
        /// bound views keep the same instance.
        /// </summary>
        private ObservableCollection<ConnectionStatus> _connections =
            new ObservableCollection<ConnectionStatus>();

        /// <summary>
        /// Set only by Init; ReceiverId, the handlers and the click logic read it without a null
        /// check, so Init must run first.
        /// </summary>
        private NavigateParams _nav;
        private string _logPath;
        private ConnectionStatus _connection;
        private ScheduleJob _job;
        
        public ClientDataController Data
        {
            get
            {
                // Data is null until Init supplies navigation parameters with a client; code that
                // reads Data.IsStarted assumes Init has already run.
                if (_nav != null && _nav.Client != null)
                {
                    return _nav.Client.Data;
                }
                return null;
            }
        }

        /// <summary>
        /// Set once in the constructor, and no change notification is raised for it, so a binding
        /// sees only that value.
        /// </summary>
        public bool BrowseAvailable { get; private set; }

        #region Directory, where statistics write.

        public string LogPath
        {
            get { return _logPath; }
            set
            {
                _logPath = value;
                try
                {
                    // Only the directory is stored, e.g. "C:\stats\RealTimeLogging_AB12" stores
                    // "C:\stats"; an exception here is logged, and the path is still set and
                    // notified.
                    Config.Instance.LastStatisticFile = Path.GetDirectoryName(_logPath);
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
                RaisePropertyChanged("LogPath");
            }
        }


        /// <summary>
        /// When true, GetStatistic also appends every displayed line to LogPath; no change
        /// notification is raised.
        /// </summary>
        public bool IsStatisticSave { get; set; }

        #endregion

        #region Connections

        public ObservableCollection<ConnectionStatus> Connections
        {
            get { return _connections; }
            set
            {
                _connections = value;
                RaisePropertyChanged("Connections");
            }
        }

        public ConnectionStatus Connection
        {
            get { return _connection; }
            set
            {
                _connection = value;
                RaisePropertyChanged("Connection");
            }
        }

        #endregion

        /// <summary>
        /// Builds the default log file name from the first four characters of the receiver ID, e.g.
        /// ID "AB12XYZ" gives "RealTimeLogging_AB12"; an ID shorter than four characters gives
        /// "RealTimeLogging_" with no suffix.
        /// </summary>
        private string ReceiverId
        {
            get
            {
                if (_nav.ReceiverInfo == null)
                {
                    // Without receiver info there is no default name, and Init then combines the
                    // last directory with an empty string.
                    return string.Empty;
                }
                var id = "";
                if (_nav.ReceiverInfo.StaticInfo.RcSettings.ID.Length >= 4)
                {
                    id = _nav.ReceiverInfo.StaticInfo.RcSettings.ID.Substring(0, 4);
                }
                return string.Format("RealTimeLogging_{0}", id);
            }
        }
        
        #region Constructor

        public RealtimeLoggingControl()
        {
            BrowseAvailable = Controller.IsLocalGui;
            InitializeComponent();
        }

        public void Init(NavigateParams nav, ScheduleJob scheduleJob)
        {
            // _nav must be assigned before "Data" is raised, so that the binding reads the new
            // client's data.
            _nav = nav;
            RaisePropertyChanged("Data");
            _job = scheduleJob;
            _jobControl.Init(_job);
            // Dispatcher.Invoke runs synchronously, so the list is filled before the change
            // handlers are attached; calling Init again would attach them a second time.
            Dispatcher.Invoke(new Action(SetConnections));
            _nav.ReceiverInfo.PropertyChanged += CheckConnectionProperty;
            _nav.Client.Data.PropertyChanged += CheckProperty;
            // Defaults to the last stored directory joined with ReceiverId; the setter then stores
            // that same directory again.
            LogPath = Path.Combine(Config.Instance.LastStatisticFile, ReceiverId);
        }

        #endregion

        private void CheckConnectionProperty(object sender, PropertyChangedEventArgs e)
        {
            // While logging runs, receiver changes are ignored, so the connection list stays fixed
            // for the session.
            if(Data.IsStarted)
            {
                return;
            }
            switch (e.PropertyName)
            {
                case "StatusInfo":                                        
                    // Property changes can arrive off the UI thread, so the bound collection is
                    // rebuilt through the dispatcher.
                    Dispatcher.Invoke(new Action(SetConnections));
                    break;
            }
        }


        private void SetConnections()
        {
            Connections.Clear();
            // Connections in buffer mode BufferModeRx2SpRdInsteadRd4 are left out of the list.
            foreach (var connection in _nav.ReceiverInfo.StatusInfo.ConnectionStatus.Where(con =>
                                                                                                   {
                                                                                                       return
                                                                                                           con.Mode != ConnectionBufferMode.BufferModeRx2SpRdInsteadRd4;
                                                                                                   }))
            {
                Connections.Add(connection);
            }
            // On an empty list the current selection is left as it is.
            if (Connections.Count <= 0)
            {
                return;
            }
            // An existing selection is kept even if it is not in the new list; StartStopClick
            // checks membership before starting.
            if (Connection == null)
            {
                Connection = Connections.First();
            }
        }

        private void CheckProperty(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Statistic":
                    // Read on the UI thread because GetStatistic touches the rich text box.
                    Dispatcher.Invoke(new Action(() =>
                                                     {
                                                         var stat= _nav.Client.Data.Statistic;

                                                         GetStatistic(stat.Trim());
                                                     }));
                                                     
                    break;
            }
        }


        #region Event Handlers

        private void StartStopClick(object sender, RoutedEventArgs e)
        {
            ScheduleJob job = null;
            if (!Data.IsStarted)
            {
                // A stale selection that is no longer in Connections blocks starting.
                if (Connection == null || !Connections.Any(c => c == Connection))
                {
                    return;
                }
                job = _jobControl.DataContext as ScheduleJob;
                // The output is cleared before validation, so a start that fails validation still
                // empties the display.
                ClearStatistic();
                if (!ValidateJob(job))
                {
                    return;
                }
            }

            // Disables the whole control so a second click cannot overlap the call; the finally
            // block re-enables it on the UI thread whatever the outcome.
            IsEnabled = false;    // Блокируем интерфейс
                
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 try
                                                 {
                                                     // IsStarted is read again on the worker thread to
                                                     // choose between stop and start.
                                                     if (Data.IsStarted)
                                                     {
                                                         _nav.Client.StopRealTimeLogging();
                                                     }
                                                     else
                                                     {
                                                         _nav.Client.StartRealTimeLogging(Connection.ParentUuid, job);
                                                     }
                                                     // If logging is not running after the call (stopped,
                                                     // or the start did not take), the list is refreshed,
                                                     // since CheckConnectionProperty skipped updates
                                                     // during the session.
                                                     if (!Data.IsStarted)
                                                     {
                                                         Dispatcher.Invoke(new Action(SetConnections));
                                                     }
                                                 }
                                                 catch(Exception ex)
                                                 {
                                                     // Failures are only written to the console; no
                                                     // message is shown.
                                                     Console.WriteLine(ex);
                                                 }
                                                 finally
                                                 {
                                                     Dispatcher.Invoke(new Action(() =>
                                                                                      {
                                                                                          IsEnabled = true;
                                                                                      }));
                                                 }
                                             });
        }

        private static bool ValidateJob(ScheduleJob job)
        {
            // Only the job's Path is checked; an empty path shows an error and cancels the start.
            if (string.IsNullOrEmpty(job.Path))
            {
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.RTStatisticPath);
               return false;
            }
            return true;
        }

        private void BrowseClick(object sender, RoutedEventArgs e)
        {
            // Opens in the last statistics directory with ReceiverId as the suggested name;
            // cancelling leaves LogPath unchanged.
            var sf = new System.Windows.Forms.SaveFileDialog {
                Filter = LocalResources.Properties.Resources.TextFileString,
                Title = LocalResources.Properties.Resources.SavingFileReportString,
                InitialDirectory = Config.Instance.LastStatisticFile,
                FileName = ReceiverId
            };

            var result = sf.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            LogPath = sf.FileName;
        }

        /// <summary>
        /// Метод, который запасает телеметрию в файл
        /// </summary>
        private void SaveStatistic(string stat)
        {
            try
            {
                // The file is opened in append mode for each line and closed right away; an IO
                // error is logged and that line is lost, while the display is unaffected.
                using (TextWriter tw = new StreamWriter(LogPath, true))
                {
                    tw.WriteLine(stat);
                    tw.Flush();
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }
        
        /// <summary>
        /// Метод принимает телеметрию и отображает ее 
        /// </summary>
        private void GetStatistic(string data)
        {
            // Empty or null text adds no paragraph and writes nothing to the file.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            var text = new Paragraph();
            var doc = RichStatisticOut.Document;
            try
            {
                text.Inlines.Add(data);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
            doc.Blocks.Add(text);
            // Caps the display: adding the 201st paragraph removes the oldest, so the last 200
            // lines stay visible.
            if (doc.Blocks.Count > 200)
            {
                doc.Blocks.Remove(doc.Blocks.FirstBlock);
            }
            RichStatisticOut.ScrollToEnd();        
            
            // Saving is independent of the display cap, so the file keeps every line.
            if(IsStatisticSave)
            {
                SaveStatistic(data);
            }
        }
        
        /// <summary>
        /// Метод очищает вывод телеметрии
        /// </summary>
        private void ClearStatistic()
        {
            var doc = RichStatisticOut.Document;
            // Only the on-screen text is cleared; the log file is untouched.
            doc.Blocks.Clear();
        }

        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            // Typed text becomes LogPath only on Enter; other keys leave it unchanged.
            if (e.Key == Key.Return)
            {
                LogPath = tb.Text;
            }
        }
        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
