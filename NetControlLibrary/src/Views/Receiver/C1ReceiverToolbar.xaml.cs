/*
 * Toolbar code-behind that turns toolbar commands into receiver operations: info, option and
 * parameter reports, reset, parameter init, NV RAM clear, file system init, RTK reset, and
 * firmware update from a local ZIP or a web download. Init must be called before any command runs,
 * because every handler reads _client and _receiverInfo. Most operations ask for confirmation on
 * the UI thread, set CurrentAction on the receiver data, then do the remote call on a thread-pool
 * thread. Results and errors come back to the UI thread through the Dispatcher. Web updates
 * download the ZIP to the temp folder under a watchdog timer and then follow the same upload path
 * as a local file.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using AuxControls;
using Ionic.Zip;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference3;
using NetClient;
using Res = LocalResources.Properties.Resources;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;

namespace NetControlLibrary.Views.Receiver
{
    /// <summary>
    /// Логика взаимодействия для C1ReceiverToolbar.xaml
    /// </summary>
    public partial class C1ReceiverToolbar : IDisposable
    {
        /// <summary>
        /// Set only by Init. The reset, init and clear handlers throw if it is still null.
        /// </summary>
        private Client _client;
        /// <summary>
        /// Set only by Init. It is the receiver that every command acts on, and its CurrentAction
        /// properties drive the progress text the user sees.
        /// </summary>
        private ClientDataReceiver _receiverInfo;
        /// <summary>
        /// Holds the target path of the current web download. FwFileDownloaded reads it, so a
        /// second download started before the first completes would overwrite it.
        /// </summary>
        private string _tempPath;

        /// <summary>
        /// Signalled when a download completes. The watchdog thread in DownloadFirmWare waits on it
        /// and cancels the download if it is not signalled in time.
        /// </summary>
        private readonly ManualResetEvent _resultReady = new ManualResetEvent(false);
        /// <summary>
        /// Keeps Dispose from closing _resultReady more than once.
        /// </summary>
        private bool _disposed;

        public C1ReceiverToolbar()
        {
            InitializeComponent();

            //регистрация команд
            foreach (var key in Resources.Keys)
            {
                // Only C1ToolbarCommand resources are bound. Any other resource in the dictionary
                // is skipped.
                var cmd = Resources[key] as C1.WPF.Toolbar.C1ToolbarCommand;
                if (cmd == null) continue;
                // The resource key string becomes the command name that Execute switches on, so
                // XAML keys must match the case labels exactly.
                var keyStr = key.ToString();

                // CanExecute is always true, so commands are never disabled through the binding.
                // Enabling and disabling is handled per control, as in DisabledFw.
                CommandBindings.Add(
                    new CommandBinding(cmd,
                    (s, e) => Execute(keyStr),
                    (s, e) => e.CanExecute = true)
                );
            }
        }

       

        public void Init(Client client, ClientDataReceiver receiverInfo)
        {
            _client = client;
            _receiverInfo = receiverInfo;
            // Checks the model at once and again on every property change of the receiver, so the
            // firmware button reflects the current static info.
            DisabledFw();
            _receiverInfo.PropertyChanged += StatusChanged;
        }

        private void StatusChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs for any property name, not just model-related ones.
            DisabledFw();
        }

        private void DisabledFw()
        {
            // Only disables the control. Nothing here enables it again if the model later stops
            // matching.
            if (_receiverInfo.StaticInfo.IsModel(GnssModel.oemV3S) ||
                _receiverInfo.StaticInfo.IsModel(GnssModel.oemV3Solar) ||
                _receiverInfo.StaticInfo.IsModel(GnssModel.oemSEPTENTRIOV3S) ||
                _receiverInfo.StaticInfo.IsModel(GnssModel.oemSEPTENTRIOV3SSOLAR))
            {
                fwUpdate.IsEnabled = false;
            }

        }

        private void Execute(string key)
        {
            // Blocks every command, including firmware cancel, while the receiver reports no
            // channels.
            if (!_receiverInfo.StatusInfo.HasChannels)
            {
                UIUtilities.ShowErrorMessageBox(Res.ReceiverBusyString);
                return;
            }
            switch (key)
            {
                case "cmdInfo":
                    ProvideInfo();
                    break;

                case "cmdOptions":
                    ProvideOptions();
                    break;

                case "cmdParams":
                    ProvideParameters();
                    break;

                case "cmdReset":
                    ResetReceiver();
                    break;

                case "cmdInitParameters":
                    InitParReceiver();
                    break;

                case "cmdClearNVRam":
                    ClearNVRam();
                    break;

                case "cmdInitFileSystem":
                    InitFileSystem();
                    break;

                case "cmdResetRtk":
                    ResetRtk();
                    break;

                case "cmdFwFromFile":
                    LoadFwFromFile();
                    break;

                case "cmdFwFromWebStable":
                    LoadFwReleaseFromInternet();
                    break;

                case "cmdFwFromWebBeta":
                    LoadFwBetaFromInternet();
                    break;

                case "cmdFwCancel":
                    LoadFwCancel();
                    break;
            }
        }

        private void LoadFwCancel()
        {
            // Copies the field into a local so the pool thread uses the receiver that was current
            // when the user clicked.
            var receiverInfo = _receiverInfo;

            if (receiverInfo == null) return;
            if (!receiverInfo.StatusInfo.Connected) return;

            ThreadPool.QueueUserWorkItem(a=>
                                             {
                                                 try
                                                 {
                                                     // Failures are only logged. The user sees no
                                                     // message.
                                                     _client.WcfClient.ReceiverUpdateFwCancel(receiverInfo.Uuid);
                                                 }
                                                 catch (Exception err)
                                                 {
                                                     Log.Write(err);
                                                 }
                                             });
        }

        private void LoadFwBetaFromInternet()
        {
            // Passing release=false and stable=false makes GetFirmwareUrl pick the beta build, and
            // the progress text uses the latest-version label.
            LoadFw(false, false);
        }

        private void LoadFw(bool release,bool stable)
        {

            try
            {
                var url = FwUploadUtils.GetFirmwareUrl(
                    _receiverInfo.StaticInfo.RcSettings.Model,
                    _receiverInfo.StaticInfo.RcSettings.Serial,
                    _receiverInfo.StaticInfo.RcSettings.ID,
                    _receiverInfo.StaticInfo.RcSettings.BoardName,
                    _receiverInfo.StaticInfo.RcSettings.Revision,
                    release,
                    stable
                    
                    );
                // Takes the last path segment as the file name. For example,
                // ".../Board_AB12_4.61.zip" gives "Board_AB12_4.61.zip", and the same name is used
                // in the temp folder and in the progress text.
                var fw = url.Substring(url.LastIndexOf("/") + 1);
                // If the receiver's current version already appears in the new file name, the user
                // is asked before an unneeded download, and answering No aborts it.
                if (CheckUpToDate(fw.Replace(".zip", string.Empty), _receiverInfo.StaticInfo.RcSettings.FWVersion))
                { //PolarX5_AA00_4.61 => 4.61
                    if (UIUtilities.ShowConfirmationMessageBox(Res.FwConfirmationString) == MessageBoxResult.No)
                        return;
                }
                // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
                // valid file path.
                _tempPath = Path.GetTempPath() + fw;

                #region вывод текста action
                // Returns right after starting the asynchronous download. The upload is triggered
                // later by FwFileDownloaded.
                DownloadFirmWare(url);

                // Dispatcher.Invoke is used so the progress text is set on the UI thread, where
                // the receiver data is bound.
                Dispatcher.Invoke(new Action(() => _receiverInfo
                                                       .SetCurrentAction(ReceiverAction.UpdateFirmWareWeb,
                                                                         EventCode.ProgressStart,
                                                                         (stable
                                                                              ? Res.StableVersionString
                                                                              : Res.LatestVersionString) + " " +
                                                                         fw.Replace(".zip", string.Empty))));

                #endregion
            }
            catch (UriFormatException)
            {
                // Thrown by new Uri when the URL is malformed. It is reported as an unavailable
                // version rather than as a raw message.
                Dispatcher.BeginInvoke(new Action(() => _receiverInfo.SetLastCurrentAction(
                                                            ReceiverAction.UpdateFirmWareWeb, EventCode.Stop,
                                                            Res.FwVersionUnavailable)));
            }
            catch (Exception e)
            {
                Dispatcher.BeginInvoke(new Action(() => _receiverInfo.SetLastCurrentAction(
                                                            ReceiverAction.UpdateFirmWareWeb, EventCode.Stop,
                                                            e.Message)));
            }
        }

        /// <summary>
        /// Takes the first space-separated token of the current version and checks whether it
        /// occurs in the new name after underscores become dots. With current version "4.61 beta"
        /// and new name "Board_AB12_4.61", the token "4.61" is found in "Board.AB12.4.61", so the
        /// method returns true.
        /// </summary>
        private static bool CheckUpToDate(string newFw, string currentFw)
        {
            //полученая инфа обароывается до имени борды, поэтому сравниваем только первый элемент массива, напр для string[] [PolarX5, AA00] - берем только PolarX5
            var tempCf = currentFw.Split(' ');
            return tempCf.Length >= 1 && newFw.Trim().Replace("_", ".").Contains(tempCf[0]);
        }

        public void DownloadFirmWare(string url)
        {
            using (var client = new WebClient())
            {
                // The completion handler runs for success, error and cancel alike. It releases the
                // watchdog and then uploads or reports the problem.
                client.DownloadFileCompleted += FwFileDownloaded;
                client.DownloadFileAsync(new Uri(url), _tempPath);
                // Clears any signal left by an earlier download, so the new watchdog waits for
                // this download's completion.
                _resultReady.Reset();
                ThreadPool.QueueUserWorkItem(a =>
                {
                    // The timeout is 20 × 60 × 1000 = 1,200,000 ms, which is 20 minutes.
                    // CancelAsync makes the completion event fire with Cancelled set, and that is
                    // shown as a connection time-out.
                    if (!_resultReady.WaitOne(20 * 60 * 1000))
                        client.CancelAsync();
                });
            }
        }

        private void FwFileDownloaded(object sender, AsyncCompletedEventArgs e)
        {
            // Signalling first stops the watchdog before any dialog or upload work starts.
            _resultReady.Set();
            ClearAction();
            if (e.Cancelled || e.Error != null)
                FwErrorDialogShow(e.Error != null ? e.Error.Message : Res.ConnectionTimeOutString);
            else UploadFirmware(_tempPath);
        }

       

        void LoadFwReleaseFromInternet()
        {
            // Selects the release and stable build. The progress label then uses the
            // stable-version text.
            LoadFw(true,true);


        }

        void LoadFwFromFile()
        {
            var firmwarePath = GetFirmwarePath();

            // An empty path means the user cancelled, the receiver is disconnected, or the dialog
            // failed. In any of these cases nothing is uploaded.
            if (!string.IsNullOrEmpty(firmwarePath))
            {
                UploadFirmware(firmwarePath);
            }
        }

        private void InitFileSystem()
        {
            // Fetches the file count on the calling thread so the confirmation prompt can show how
            // many files will be lost.
            var fileNum = _client.GetFileNumber(_receiverInfo.Uuid);
            if (!UIUtilities.InitFileSystemConfirmation(fileNum)) return;//запрос на очистку файловой системы

            ThreadPool.QueueUserWorkItem(a =>
            {
                try
                {
                    _client.WcfClient.InitFileSystem(_receiverInfo.Uuid);
                }
                catch (Exception e)
                {
                    // The error text goes into CurrentActionMessage on the UI thread. Success
                    // posts nothing here.
                    Dispatcher.Invoke(new Action(() => _receiverInfo.CurrentActionMessage = e.Message));
                }
            });
        }

        private void ClearNVRam()
        {
            if (_client == null)
            {
                // Guards against a command firing before Init has supplied the client.
                throw new NullReferenceException("_client isn't initialized");
            }

            // Sets the UI culture for this thread from the configured locale, so the Res strings
            // in the prompt come out in that language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

            var result = UIUtilities.ShowConfirmationMessageBox(Res.ActionClearNvString, Res.ActionQuestionString);

            if (result != MessageBoxResult.Yes) return;

            // Clears the old action state before setting the new action, so the progress display
            // starts fresh.
            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.ClearNVRam;

            // The blocking remote call runs off the UI thread. Each outcome is written back
            // through Dispatcher.Invoke.
            System.Threading.ThreadPool.QueueUserWorkItem(
                a =>
                    {
                        try
                        {
                            ClientUtilities.ClearNVRamReceiver(_client, _receiverInfo.Uuid);
                            // On success the finished message is posted under the Reset action
                            // code, not ClearNVRam.
                            Dispatcher.Invoke(new Action(() => 
                                _receiverInfo.SetCurrentAction(ReceiverAction.Reset, EventCode.ProgressInfo,
                                                        Res.ClearNVFinishedString)));
                        }
                        catch (Exception e)
                        {
                            Dispatcher.Invoke(new Action(() =>
                                                    _receiverInfo.SetCurrentAction(ReceiverAction.ClearNVRam, EventCode.Stop,
                                                        e.Message)));
                        }

                    });
        }

        private void InitParReceiver()
        {
            if (_client == null)
            {
                throw new NullReferenceException("_client isn't initialized");
            }

            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

            var result = UIUtilities.ShowConfirmationMessageBox(Res.ActionInitParString, Res.ActionQuestionString);

            if (result != MessageBoxResult.Yes) return;

            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.InitPar;

            System.Threading.ThreadPool.QueueUserWorkItem(
                a =>
                {
                    try
                    {
                        ClientUtilities.InitParReceiver(_client, _receiverInfo.Uuid);
                        // Success uses SetLastCurrentAction, while failure uses SetCurrentAction
                        // with a Stop code.
                        Dispatcher.Invoke(new Action(() =>
                                                    _receiverInfo.SetLastCurrentAction(ReceiverAction.InitPar, EventCode.ProgressInfo,
                                                        Res.InitParFinishedString)));
                    }
                    catch (Exception e)
                    {
                        Dispatcher.Invoke(new Action(() =>
                                                    _receiverInfo.SetCurrentAction(ReceiverAction.InitPar, EventCode.Stop,
                                                        e.Message)));
                    }

                });
        }

        private void ResetReceiver()
        {
            if (_client == null)
            {
                throw new NullReferenceException("_client isn't initialized");
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

            var result = UIUtilities.ShowConfirmationMessageBox(Res.ResetString, Res.ActionQuestionString);
            if (result != MessageBoxResult.Yes) return;
            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.Reset;

            // Only failure is posted back here. On success the action is left at Reset and is not
            // cleared by this method.
            System.Threading.ThreadPool.QueueUserWorkItem(
                a =>
                {
                    try
                    {
                        ClientUtilities.ResetReceiver(_client, _receiverInfo.Uuid);
                    }
                    catch (Exception e)
                    {
                        Dispatcher.Invoke(new Action(() =>
                                                    _receiverInfo.SetCurrentAction(ReceiverAction.Reset, EventCode.Stop,
                                                        e.Message)));
                    }

                });
        }

        private void ResetRtk()
        {
            if (_client == null)
            {
                throw new NullReferenceException("_client isn't initialized");
            }

            Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

            var result = UIUtilities.ShowConfirmationMessageBox(Res.ResetRtkString, Res.ActionQuestionString);

            if (result != MessageBoxResult.Yes) return;

            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.ResetRtk;
            System.Threading.ThreadPool.QueueUserWorkItem(
                a =>
                {
                    try
                    {
                        ClientUtilities.ResetRtk(_client, _receiverInfo.Uuid);
                    }
                    catch (Exception e)
                    {
                        Dispatcher.Invoke(new Action(() =>
                                                    _receiverInfo.SetCurrentAction(ReceiverAction.ResetRtk, EventCode.Stop,
                                                        e.Message)));
                    }
                    finally
                    {
                        // Runs on success and on failure, so the RTK reset action always returns
                        // to NoAction.
                        ClearAction();
                    }
                });
        }

        private string ReportHeader()
        {
            var hubAssList = _client.HubParams.AssemblyName +
                             Res.VersionString +
                             _client.HubParams.VerMaj + "." +
                             _client.HubParams.VerMin + "." +
                             _client.HubParams.VerBuild + "." +
                             _client.HubParams.VerRevision;
            // Produces a single header line of the form " -- <report title> -- <hub version> --"
            // followed by CRLF. All three report types start with it.
            return " -- " + Res.ReceiverReportString +
                   " -- " + hubAssList + " --\r\n";
        }

        private void ProvideParameters()
        {
            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.ParamInfo;
            // The report string is declared outside the lambda but is only built inside it, on the
            // pool thread.
            var report = "";
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 try
                                                 {
                                                     report += ReportHeader();
                                                     report += _receiverInfo.GetTotalInfo();
                                                     // This can throw on receiver or system errors. The
                                                     // catch below logs the error and shows the generic
                                                     // report-error box.
                                                     report += ReportParameters();
                                                     MakeReport(report, Res.ParametersString, _receiverInfo);
                                                 }
                                                 catch (Exception e)
                                                 {
                                                     Log.Write(e);
                                                     ErrorDialogShow();
                                                 }
                                                 finally
                                                 {
                                                     // ClearAction posts through BeginInvoke, so it is
                                                     // safe to call from this pool thread.
                                                     ClearAction();
                                                 }
                                             });
        }

        private void ProvideOptions()
        {
            _receiverInfo.ClearCurrentAction();
            _receiverInfo.CurrentAction = ReceiverAction.OptionsInfo;
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 try
                                                 {
                                                     var report = "";
                                                     report += ReportHeader();
                                                     report += _receiverInfo.GetTotalInfo();
                                                     // Option details come from the receiver through the
                                                     // client. Any failure here falls to the catch, which
                                                     // shows an error box without logging.
                                                     report += ViewReceiverOptions.ReportOptions(_client,
                                                                                                 _receiverInfo.Uuid);
                                                     MakeReport(report, Res.OptionsString, _receiverInfo);
                                                 }
                                                 catch (Exception)
                                                 {
                                                     ErrorDialogShow();
                                                 }
                                                 finally
                                                 {
                                                     ClearAction();
                                                 }
                                             });
        }

        /// <summary>
        /// Unlike the other reports, this one runs entirely on the calling UI thread, because it
        /// only reads local receiver data.
        /// </summary>
        private void ProvideInfo()
        {
            try
            {
                _receiverInfo.ClearCurrentAction();
                _receiverInfo.CurrentAction = ReceiverAction.ReceiverInfo;
                var report = "";
                report += ReportHeader();
                report += _receiverInfo.GetTotalInfo();
                report += _receiverInfo.GetTotalEpoch();
                MakeReport(report, Res.ReceiverInfoString, _receiverInfo);
            }
            catch (Exception)
            {
                ErrorDialogShow();
            }
            finally
            {
                // Sets the field directly instead of calling ClearAction, because this code is
                // already on the UI thread.
                _receiverInfo.CurrentAction = ReceiverAction.NoAction;
            }
        }

        private string ReportParameters()
        {
            var buf = "";
            buf = buf + "\r\n --" + Res.ParametersInfoString + " \r\n";

            // A single raw receiver command is sent. The loop lets more commands be added, and
            // each reply is appended in order.
            var comList = new List<string> {"print,/:on\n"};

            foreach (var command in comList)
            {
                var packReq = new ClientDataPacket
                {
                    PackId = UUID.Random(),
                    Elements = new List<ClientPackElement>()
                };
                packReq.Elements.Add(new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = command,
                    isList = true
                });
                // Gives the receiver 30,000 ms, which is 30 seconds, to answer each command.
                packReq.Timeout = 30000;
                var packRes = _client.ReceiverSendPack(_receiverInfo.Uuid, packReq);
                // A reply with any number of elements other than one is skipped silently and adds
                // nothing to the report.
                if (packRes.Elements.Count != 1) continue;
                var el0 = packRes.Elements[0];
                // Receiver errors put the receiver's raw output into the message, system errors
                // use ErrData, and a null OutValue is treated as a failure even when no error code
                // is set.
                if (el0.ErrCode == PackElementErrCode.receiver)
                {
                    throw new Exception(Res.ReceiverString + el0.OutRaw);
                }
                if (el0.ErrCode == PackElementErrCode.system)
                {
                    throw new Exception(Res.SystemString + el0.ErrData);
                }
                if (el0.OutValue == null)
                {
                    throw new Exception(Res.SystemNullValueString);
                }
                // Only the trimmed raw output is appended, right after the section title line.
                buf += el0.OutRaw.Trim();
            }
            return buf;
        }

        private void ErrorDialogShow()
        {
            // Uses Invoke, so it can be called from pool threads and blocks the caller until the
            // user closes the box.
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 var capt = Res.ReportErrorCaption;
                                                 var quest = Res.ReportErrorQuesttion;
                                                 MessageBox.Show(quest, capt, MessageBoxButton.OK,
                                                                 MessageBoxImage.Error);
                                             }));
        }

        private void FwErrorDialogShow(string message)
        {
            // Shows the given message under the firmware-error caption, and like ErrorDialogShow
            // blocks the calling thread until it is closed.
            Dispatcher.Invoke(new Action(() =>
                                             {
                                                 var capt = Res.FwErrorString;
                                                 MessageBox.Show(message, capt, MessageBoxButton.OK,
                                                                 MessageBoxImage.Error);
                                             }));
        }

        private void MakeReport(string report, string reportName, ClientDataReceiver statusInfo)
        {
            string defaultFileName = "";
            // With a null ID the suggested file name stays empty.
            if (statusInfo.StaticInfo.RcSettings.ID != null)
            {

                var sSerial = "";
                // Uses only the first four characters of the ID. An ID shorter than four gives an
                // empty suffix. For example, "Parameters", the report word and ID "1234567" give
                // "Parameters_<report>_1234", while ID "12" gives "Parameters_<report>_".
                if (statusInfo.StaticInfo.RcSettings.ID.Length >= 4)
                    sSerial = statusInfo.StaticInfo.RcSettings.ID.Substring(0, 4); // форматирование под внутренние требования
                defaultFileName = reportName + "_" + Res.ReportString + "_" + sSerial;
            }

            var saveFileDialog1 = new SaveFileDialog
                                  {
                                      Filter = Res.TextFileString,
                                      Title = Res.SavingFileReportString,
                                      InitialDirectory = Config.Instance.LastPathReportFile,
                                      FileName = defaultFileName
                                  };

            // Starts at Abort so that anything other than a confirmed OK leaves without writing.
            var res = DialogResult.Abort;
            // The dialog has to be shown on the UI thread. Invoke blocks this worker until the
            // user has chosen a file.
            Dispatcher.Invoke(new Action(()=> res = saveFileDialog1.ShowDialog()));
            if (res != DialogResult.OK)
                return;
            // Remembers the chosen folder so the next save dialog opens there.
            Config.Instance.LastPathReportFile = Path.GetDirectoryName(saveFileDialog1.FileName);
            var stream = (FileStream)saveFileDialog1.OpenFile();
            // Writes the report as UTF-8 bytes from GetBytes, which adds no byte-order mark, and
            // overwrites the file that the dialog opened.
            var buf = Encoding.UTF8.GetBytes(report);
            stream.Write(buf, 0, buf.Length);
            stream.Close();
        }

        private void SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            
        }

        private void ClearAction()
        {
            // Uses BeginInvoke, so the call returns at once and can be made from any thread. The
            // reset to NoAction happens later on the UI thread.
            Dispatcher.BeginInvoke(new Action(() => _receiverInfo.CurrentAction = ReceiverAction.NoAction));
        }

        private string GetFirmwarePath()
        {
            // A disconnected receiver gives an empty path, and the caller treats that as
            // cancelled.
            if (!_receiverInfo.StatusInfo.Connected) return string.Empty;
            try
            {
                // Localizes the dialog title through the configured UI culture.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);

                var firmLoadFrm = new OpenFileDialog
                                  {
                                      Filter = @"ZIP File (*.zip)|*.zip",
                                      Title = Res.OpenFirmwareString,
                                      InitialDirectory = Config.Instance.LastPathLoadedFirmware
                                  };

                if (firmLoadFrm.ShowDialog() != DialogResult.OK)
                    return string.Empty;
                // The folder is stored here and again in UploadFirmware, so both the file and web
                // paths update the last firmware folder.
                Config.Instance.LastPathLoadedFirmware = Path.GetDirectoryName(firmLoadFrm.FileName);

                return firmLoadFrm.FileName;
            }
            catch (Exception err)
            {
                // Any dialog failure is shown to the user and reported as an empty path.
                MessageBox.Show(err.Message);
                return string.Empty;
            }
        }

        private void UploadFirmware(string fileName)
        {
            if (!_receiverInfo.StatusInfo.Connected) return;
            try
            {
                Config.Instance.LastPathLoadedFirmware = Path.GetDirectoryName(fileName);

                // A board-name mismatch is only a warning: the upload goes on unless the user
                // answers No.
                if (
                    !CheckFirmwareFileName(fileName,
                                           _receiverInfo.StaticInfo.RcSettings.BoardVer) &&
                    UIUtilities.ShowConfirmationMessageBox(Res.InconsistentFirmwareName) ==
                    MessageBoxResult.No)
                    return;
                // A hardware mismatch is a hard stop and no prompt is given. A ZIP without a
                // readable hardware byte yields 0 and fails unless Hw is 0.
                if (!CheckFirmwareHw(fileName, _receiverInfo.StaticInfo.RcSettings.Hw))
                {
                    UIUtilities.ShowErrorMessageBox(Res.InconsistentHwVersion);
                    return;
                }
                var strm = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // Asks the service for stream identifiers first. The data itself is sent
                // separately through the stream endpoint below.
                var uploadStream = _client.WcfClient.ReceiverUpdateFwFromFile(_receiverInfo.Uuid);
                // Subscribes before the upload starts, so a NotSupported code raised during the
                // update is caught.
                _receiverInfo.PropertyChanged += ReceiverPropertyChanged;
                var client = new StreamPointClient(_client.StreamClientBinding, _client.StreamEndpoint);
                // The upload runs on a pool thread. Errors there are only logged, while errors
                // before this point are shown in a message box.
                ThreadPool.QueueUserWorkItem(a =>
                                                 {
                                                     try
                                                     {
                                                         client.UploadStream(new FileMetaData
                                                                             {
                                                                                 streamUUID = uploadStream.streamUUID,
                                                                                 traceUUID = uploadStream.traceUUID,
                                                                                 Length = strm.Length
                                                                             }, strm);
                                                     }
                                                     catch (Exception e)
                                                     {
                                                         Log.Write(e);
                                                     }
                                                 });
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        private void ReceiverPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores every property except the action code, so only the update result can open
            // the window.
            if (e.PropertyName != "CurrentActionCode") return;
            if(_receiverInfo.CurrentActionCode==EventCode.NotSupported)
            {
                Dispatcher.Invoke(new Action(() =>
                    {
                        var fwWin = new FwNotSupportedWindow
                            {
                                DataContext = _receiverInfo.StaticInfo.RcSettings
                            };
                        fwWin.ShowDialog();
                        // Unsubscribes only after the window closes, so the window appears at most
                        // once per NotSupported event. Other codes leave the handler attached.
                        _receiverInfo.PropertyChanged -= ReceiverPropertyChanged;
                    }));
            }
        }
        
        private  static bool CheckFirmwareFileName(string fileName, string board)
        {
            // \w+ is greedy and includes underscores, so for board "AB_CD_3" it backtracks to
            // group "AB_CD" before "_3". A board without an underscore and digits fails the check.
            var boardTest = new Regex(@"(\w+)_\d+");
            Match boardMatch = boardTest.Match(board);
            if (!boardMatch.Success) return false;
            string nameF = Path.GetFileName(fileName);
            // Only a case-insensitive prefix of the file name is compared. For example, board
            // "XY_2" accepts "xy_fw_5.zip".
            return nameF != null && nameF.StartsWith(boardMatch.Groups[1].ToString(), StringComparison.InvariantCultureIgnoreCase);
        }

        private static bool CheckFirmwareHw(string fileName, int hw)
        {
          
            // Compares the receiver's hardware value with the one read from the ZIP. The read
            // returns 0 when no value can be found.
            return hw== GetFirmwareHw(fileName);
        }

        private static int GetFirmwareHw(string firmwarePath)
        {
            // An empty path throws here, outside the try. Every later failure is swallowed and
            // gives 0.
            if (string.IsNullOrEmpty(firmwarePath)) throw new ArgumentNullException("firmwarePath");
            var hw = 0;
            try
            {
                // Only the first entry whose name contains "01f_main" is examined, because of the
                // break below.
                foreach (var zipEntry in new ZipFile(firmwarePath).Where(zipEntry => zipEntry.FileName.Contains("01f_main")))
                {
                    var memoryStream = new MemoryStream();
                    try
                    {
                        zipEntry.Extract(memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        var i = 0;
                        var buf = 0;
                        // Reads up to five bytes and stops at the first one that is not 0xFF. If
                        // bytes 0–3 are 0xFF, the loop stops at index 4 with that byte in buf.
                        for (; i <= 4; i++)
                        {
                            buf = memoryStream.ReadByte();
                            if (buf != 0xFF) break;
                        }
                        // When i is 4, the fifth byte is the result. Otherwise, including when the
                        // scan stops earlier or all five bytes are 0xFF (i reaches 5), the byte at
                        // offset 13 is used.
                        if (i == 4) hw = buf;
                        else
                        {
                           var hwBuf= new byte[1];
                            memoryStream.Seek(13, SeekOrigin.Begin);
                            memoryStream.Read(hwBuf, 0, 1);
                            hw = hwBuf[0];
                        }
                        // Stops after the first matching entry, even if others match.
                        break;
                    }
                    finally
                    {
                        if (memoryStream != null) memoryStream.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
            return hw;
        }

        #region IDisposable
        ~C1ReceiverToolbar()
        {
            // The finalizer passes false, so the wait handle is left alone and only the flag is
            // set.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses the finalizer, since the explicit call has already done the cleanup.
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                // Closes the download wait handle. It happens only on an explicit Dispose, and
                // only once because of the _disposed guard.
                _resultReady.Close();
            }

            _disposed = true;
        }
        #endregion
    }
}
