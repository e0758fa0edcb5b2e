using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using AuxControls;
using BraleTra.ServiceTypes;
using NetControlLibrary.Views.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The files of a receiver: its log files A and B (CurrentFile starts a new one or stops one)
    /// and the list of the files it holds.
    /// </summary>
    public partial class ViewReceiverFiles
    {
        private readonly NavigateParams _nav;
        private readonly CurrentFile _currentFile;

        public ViewReceiverFiles(NavigateParams nav)
        {
            _nav = nav;
            InitializeComponent();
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
    }
}
