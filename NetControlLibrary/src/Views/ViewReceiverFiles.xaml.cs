using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using AuxControls;
using BraleTra.ServiceTypes;
using NetControlLibrary.Views.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The files of a receiver: its log files A and B (CurrentFile starts a new one or stops one)
    /// and the list of the files it holds, which are downloaded one after the other into a folder
    /// (DownloadMaster) or removed.
    /// </summary>
    public partial class ViewReceiverFiles
    {
        private readonly NavigateParams _nav;
        private readonly CurrentFile _currentFile;
        private readonly DownloadMaster _downloadMaster = new DownloadMaster();
        private readonly List<Downloader> _downloads = new List<Downloader>();
        private readonly DispatcherTimer _downloadTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public ViewReceiverFiles(NavigateParams nav)
        {
            _nav = nav;
            InitializeComponent();
            _downloadTimer.Tick += DownloadTimerTick;
            _currentFile = new CurrentFile(nav, this);
            CurrentFileContainer.Content = _currentFile;
            ShowCurrentFiles();
            nav.ReceiverInfo.PropertyChanged += ReceiverPropertyChanged;
        }

        /// <summary>
        /// Stops log file 'a' or 'b'.
        /// </summary>
        public void StopFile(char port)
        {
            RunFileCommand(() =>
                {
                    if (port == 'a')
                        LogFilesUtilities.StopFileACommand(_nav.Client, _nav.ReceiverInfo.Uuid);
                    else
                        LogFilesUtilities.StopFileBCommand(_nav.Client, _nav.ReceiverInfo.Uuid);
                });
        }

        /// <summary>
        /// Starts the file CurrentFile holds on its port: Stop (the file does not exist yet) and
        /// Owerwrite (the receiver's file is removed first) create it, Append writes on at its end.
        /// </summary>
        public void StartNewFile(FileAction action)
        {
            string name = _currentFile.NewFile.Name;
            RunFileCommand(() =>
                {
                    switch (action)
                    {
                        case FileAction.Append:
                            _currentFile.ContinueFile();
                            break;
                        case FileAction.Owerwrite:
                            _nav.Client.WcfClient.ReceiverRemoveFile(_nav.ReceiverInfo.Uuid, new[] { name });
                            _currentFile.StartFile();
                            break;
                        case FileAction.Stop:
                            _currentFile.StartFile();
                            break;
                    }
                });
        }

        /// <summary>
        /// Runs the receiver command off the UI thread; meanwhile the Start button is disabled. An
        /// error is shown in CurrentFile's status line. The file list is read again afterwards.
        /// </summary>
        private void RunFileCommand(Action command)
        {
            _currentFile.PortEnabled = false;
            _currentFile.StatusInfo = string.Empty;
            ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        command();
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                        _currentFile.StatusInfo = ex.Message;
                    }
                    finally
                    {
                        _currentFile.PortEnabled = true;
                    }
                    LoadFiles(true);
                });
        }

        /// <summary>
        /// Reads the receiver's file list; force makes the hub ask the receiver instead of giving
        /// the list it holds.
        /// </summary>
        private void LoadFiles(bool force)
        {
            try
            {
                FileElement[] files = _nav.Client.WcfClient.ReceiverGetFiles(_nav.ReceiverInfo.Uuid, force);
                Dispatcher.Invoke(new Action(() => FilesList.ItemsSource = files));
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                _currentFile.StatusInfo = ex.Message;
            }
        }

        private void ShowCurrentFiles()
        {
            _currentFile.FileA = _nav.ReceiverInfo.StatusInfo.FileA ?? string.Empty;
            _currentFile.FileB = _nav.ReceiverInfo.StatusInfo.FileB ?? string.Empty;
        }

        private void ReceiverPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StatusInfo")
                ShowCurrentFiles();
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // The new file takes the receiver's current masks and intervals.
            _currentFile.GetFilesParams();
            ThreadPool.QueueUserWorkItem(delegate { LoadFiles(false); });
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(delegate { LoadFiles(true); });
        }

        /// <summary>
        /// Downloads the selected files into a folder the user chooses, each under its own name.
        /// A file the receiver is logging to goes on downloading until it is cancelled.
        /// </summary>
        private void DownloadClick(object sender, RoutedEventArgs e)
        {
            var files = FilesList.SelectedItems.Cast<FileElement>().ToList();
            if (files.Count == 0)
                return;
            var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = Config.Instance.LastPathDownloadedFile };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            Config.Instance.LastPathDownloadedFile = dialog.SelectedPath;
            _downloads.RemoveAll(d => d.Canceled || d.Finished);
            foreach (var file in files)
            {
                var downloader = new Downloader(_nav, file.Uuid, file.Size, file.IsRecA || file.IsRecB, Path.Combine(dialog.SelectedPath, file.Name));
                _downloads.Add(downloader);
                _downloadMaster.StartDownload(downloader);
            }
            _downloadTimer.Start();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            foreach (var downloader in _downloads.Where(d => !d.Canceled && !d.Finished))
                downloader.Cancel();
        }

        /// <summary>
        /// Shows how each download stands; stops when none goes on.
        /// </summary>
        private void DownloadTimerTick(object sender, EventArgs e)
        {
            DownloadStatus.Text = string.Join(Environment.NewLine, _downloads.Select(d => d.Info).Where(info => !string.IsNullOrEmpty(info)));
            if (_downloads.All(d => d.Canceled || d.Finished))
                _downloadTimer.Stop();
        }

        private void RemoveClick(object sender, RoutedEventArgs e)
        {
            var names = FilesList.SelectedItems.Cast<FileElement>().Select(f => f.Name).ToArray();
            if (names.Length == 0)
                return;
            if (UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentCulture, LocalResources.Properties.Resources.FileDeleteConfirmation, string.Join(", ", names))) != MessageBoxResult.Yes ||
                !UIUtilities.LongRemovalOperation(names.Length))
                return;
            RunFileCommand(() => _nav.Client.WcfClient.ReceiverRemoveFile(_nav.ReceiverInfo.Uuid, names));
        }

        private void RemoveAllClick(object sender, RoutedEventArgs e)
        {
            var files = FilesList.ItemsSource as FileElement[];
            if (files == null || files.Length == 0 || !UIUtilities.DeleteAllConfirmation(files.Length))
                return;
            RunFileCommand(() => _nav.Client.WcfClient.ReceiverRemoveAllFiles(_nav.ReceiverInfo.Uuid));
        }
    }
}
