/*
 * A WPF console control that sends typed text commands to a receiver and shows the replies in a
 * rich text box. It has two modes. In Crippled mode, each command is parsed, wrapped in a
 * ClientDataPacket and sent through ReceiverSendPack, and the reply elements are printed.
 * Otherwise the user first locks the connection chosen from StatusInfo. Commands then go out as
 * raw ASCII bytes, and replies arrive through the client's OnLockDataEvent. Commands run on
 * thread-pool threads, and all output funnels through DispachedOut, which can also log to a file
 * and marshals to the UI thread. Init must be called before any command is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Timers;
using NetClient;
using BraleTra.ServiceTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using AuxControls;

namespace NetControlLibrary.ManualConsole
{
    /// <summary>
    /// Interaction logic for ManualInput.xaml
    /// </summary>
    public partial class ManualInput : INotifyPropertyChanged, IManualController, IDisposable
    {
        public static readonly string EmptyList = "No commands";
        /// <summary>
        /// The callback field is declared before StatusInfoProperty because static initializers run
        /// in textual order; swapped, the metadata would receive a null callback and StatusInfo
        /// changes would go unnoticed.
        /// </summary>
        private static readonly PropertyChangedCallback StatusInfoPropertyChangedCallback = IsConnectedChanged;
        public static readonly DependencyProperty StatusInfoProperty = DependencyProperty.Register(
            "StatusInfo", typeof(ReceiverStatusInfo), typeof(ManualInput), new FrameworkPropertyMetadata(StatusInfoPropertyChangedCallback));        
        private readonly RawLogger _fileLogger = new RawLogger();
        private NavigateParams _nav;
        private ConnectionStatus _currentConnectionStatus = new ConnectionStatus();
        private bool _crippled;
        private bool _isManualConnected;
        private bool _isLogging;
        private string _logFile;
        private readonly SmartCollection<string> _histHint = new SmartCollection<string>();
        private ScriptExecute _scriptExecute;

        public ReceiverStatusInfo StatusInfo
        {
            get { return (ReceiverStatusInfo)GetValue(StatusInfoProperty); }
            set { SetValue(StatusInfoProperty, value); }
        }

        /// <summary>
        /// Runs whenever StatusInfo is replaced. The two enabled flags are computed from
        /// StatusInfo, so bindings must be told to re-read them. Then the selected connection is
        /// re-resolved against the new list.
        /// </summary>
        private static void IsConnectedChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var manualInput = property as ManualInput;
            if (manualInput == null) return;
            manualInput.RaisePropertyChanged("IsManualConnectEnabled");
            manualInput.RaisePropertyChanged("IsManualModeEnabled");
            SetCurrentConnection(manualInput);
        }

        /// <summary>
        /// Keeps the user's choice across status refreshes. If a connection with a non-default Uuid
        /// is already selected, it is swapped for the entry in the new list with the same TermPort.
        /// Otherwise the first entry is taken. A null StatusInfo or an empty list leaves the
        /// selection untouched.
        /// </summary>
        private static void SetCurrentConnection(ManualInput manualInput)
        {
            if (manualInput.StatusInfo == null || manualInput.StatusInfo.ConnectionStatus.Length == 0)
            {
                return;
            }
            if (manualInput.CurrentConnectionStatus != null)
            {
                if (manualInput.CurrentConnectionStatus.Uuid != default(UUID))
                {
                    // Every match is assigned, so the last entry with that TermPort wins. If none
                    // matches, the old object stays selected and the method still returns.
                    foreach (var item in manualInput.StatusInfo.ConnectionStatus.Where(c => manualInput.CurrentConnectionStatus.TermPort == c.TermPort))
                    {
                        manualInput.CurrentConnectionStatus = item;
                    }
                    return;
                }
            }
            manualInput.CurrentConnectionStatus = manualInput.StatusInfo.ConnectionStatus[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public SmartCollection<string> HistHint
        {
            get { return _histHint; }
        }

        public string OutText { get; private set; }

        public ConnectionStatus CurrentConnectionStatus
        {
            get { return _currentConnectionStatus; }
            set
            {
                _currentConnectionStatus = value;
                RaisePropertyChanged("CurrentConnectionStatus");
            }
        }

        public bool IsLogging
        {
            get { return _isLogging; }
            set
            {
                _isLogging = value;
                RaisePropertyChanged("IsLogging");
            }
        }

        public string LogFile
        {
            get { return _logFile; }
            set
            {
                _logFile = value;
                RaisePropertyChanged("LogFile");
            }
        }

        /// <summary>
        /// Connect is offered only while the receiver link is up and no lock is held yet.
        /// </summary>
        public bool IsManualConnectEnabled
        {
            get { return StatusInfo != null && StatusInfo.Connected && !IsManualConnected; }
        }

        public bool IsManualConnected
        {
            get { return _isManualConnected; }
            set
            {
                _isManualConnected = value;
                RaisePropertyChanged("IsManualConnected");
                RaisePropertyChanged("IsManualConnectEnabled");
                RaisePropertyChanged("IsManualModeEnabled");
            }
        }

        public bool Crippled
        {
            get { return _crippled; }
            set
            {
                _crippled = value;
                RaisePropertyChanged("Crippled");
                RaisePropertyChanged("IsManualModeEnabled");
            }
        }

        /// <summary>
        /// Crippled mode needs only the receiver link, because commands go as packets. The other
        /// mode needs the lock taken by BtnConnectClick.
        /// </summary>
        public bool IsManualModeEnabled
        {
            get
            {
                if (Crippled) return StatusInfo != null && StatusInfo.Connected;
                return IsManualConnected;
            }
        }

        private void ScriptClick(object sender, RoutedEventArgs e)
        {
            _scriptExecute.OpenFile(Crippled);
        }
  
        public ManualInput()
        {
            InitializeComponent();

            CommandConsole.OnEnterEvent += CommandConsoleOnEnterEvent;
            CommandConsole.OnHistoryHintEvent += CommandConsoleOnHistoryHintEvent;
        }

        /// <summary>
        /// Lock data is subscribed only outside Crippled mode; in that mode replies come back as
        /// packet responses instead. The history list is seeded from the persisted command list.
        /// </summary>
        public void Init(NavigateParams nav, bool crippled)
        {
            _nav = nav;
            CommandConsole.Init(crippled);
            Crippled = crippled;
            if (!Crippled)
            {
                _nav.Client.OnLockDataEvent += ClientOnLockDataEvent;
            }
            HistHint.AddRange(Config.LastGreisCommands);
            _scriptExecute = new ScriptExecute(this);
        }

        /// <summary>
        /// Drops data that arrives without a lock or for another connection's uuid. An empty
        /// payload is treated as the lock having ended, so the flag is cleared instead of printing
        /// an empty line.
        /// </summary>
        private void ClientOnLockDataEvent(object sender, NetClient.LockOnDataEventArgs e)
        {
            if (!IsManualConnected)
            {
                return;
            }
            if (e.uuid != _currentConnectionStatus.Uuid)
            {
                return;
            }
            if (e.Data.Length == 0)
            {
                IsManualConnected = false;
                return;
            }
            DispachedOut(e.Data);
        }

        /// <summary>
        /// The lock call runs on a pool thread so the UI does not wait on it. IsManualConnected
        /// becomes true only if the call returns without throwing; otherwise the error text is
        /// printed.
        /// </summary>
        private void BtnConnectClick(object sender, RoutedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(a =>
                                             {
                                                 try
                                                 {
                                                     _nav.Client.WcfClient.ReceiverConnectLock(_currentConnectionStatus.Uuid);
                                                     IsManualConnected = true;
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     DispachedOut(ex.Message);
                                                 }
                                             });
        }

        /// <summary>
        /// The flag is cleared even when the call throws, so the UI always returns to the unlocked
        /// state.
        /// </summary>
        private void BtnReleaseClick(object sender, RoutedEventArgs e)
        {
            try
            {
                _nav.Client.WcfClient.ReceiverConnectRelease(_currentConnectionStatus.Uuid, false);
            }
            catch (Exception ex)
            {
                DispachedOut(ex.Message);
            }
            IsManualConnected = false;
        }

        /// <summary>
        /// Differs from BtnReleaseClick only in passing true as the second argument to
        /// ReceiverConnectRelease.
        /// </summary>
        private void BtnDisonnectClick(object sender, RoutedEventArgs e)
        {
            if (_currentConnectionStatus == null) return;
            try
            {
                _nav.Client.WcfClient.ReceiverConnectRelease(_currentConnectionStatus.Uuid, true);
            }
            catch (Exception ex)
            {
                DispachedOut(ex.Message);
            }
            IsManualConnected = false;
        }

        /// <summary>
        /// The console raises this event with the command text as the sender.
        /// </summary>
        private void CommandConsoleOnEnterEvent(object sender, EventArgs e)
        {
            var s = (string)sender;
            OnEnterAsync(s);
            AddToHistList(s);
        }

        private void CommandConsoleOnHistoryHintEvent(object sender, EventArgs e)
        {
            ShowHist();
        }
  
        /// <summary>
        /// Normally reached on a pool thread through OnEnterAsync. In the locked mode the text is
        /// trimmed and a single newline is appended, so " print\t" goes out as the bytes of
        /// "print\n".
        /// </summary>
        public void OnEnter(string s)
        {
            if (_crippled)
            {
                OnEnterCrippled(s);
                return;
            }
            if (IsManualConnected)
            {
                if (_currentConnectionStatus == null) return;
                try
                {
                    _nav.Client.WcfClient.ReceiverConnectLockSend(_currentConnectionStatus.Uuid, Encoding.ASCII.GetBytes(s.Trim() + '\n'));
                }
                catch (Exception ex)
                {
                    DispachedOut(ex.Message);
                }
            }
            else
            {
                DispachedOut(LocalResources.Properties.Resources.CaptureChannelString);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Doesn't apply to non-static data members")]
        public void OnEnterCrippled(string s)
        {
            if (s == EmptyList) return;

            var next = new CmdStatementIdentifier();
            var ss = next.Parse(s);
            
            if (!ss.EndsWith('\n'.ToString()))
            {
                ss += '\n';
            }

            if (IsLogging)
            {                
                WriteFile(Encoding.ASCII.GetBytes(ss));
            }
           
            var packet = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                               {
                                   new ClientPackElement
                                       {
                                           userComment = next.Get(),
                                           Service = PackElementService.raw,
                                           inputValue = ss,
                                           isList = ss.Contains("list") || ss.Contains("print")
                                       }
                               }
            };
 
            // These are plain substring tests, so any command text containing "list" or ":on" gets
            // the 30000 timeout.
            if (ss.Contains("list") || ss.Contains(":on"))
            {
                packet.Timeout = 30000;
            }

            if (_nav == null) return;
            // RegisterProc and UnRegisterProc bracket the send on the UI thread, so the progress
            // indicator is busy for the whole round trip, including when the send fails.
            var packId = 0;
            Dispatcher.Invoke(new Action(() => { 
                packId = progress.RegisterProc();
            }));

            try
            {
                var response = SendManualPack(packet);
                if (response != null)
                {
                    foreach (var element in response.Elements)
                    {
                        // none prints OutRaw as is. system prints ErrData. Any other code prints
                        // the element's userComment in front of OutValue with its final line end
                        // removed.
                        switch (element.ErrCode)
                        {
                            case PackElementErrCode.none:
                                DispachedOut(element.OutRaw);
                                break;

                            case PackElementErrCode.system:
                                DispachedOut(element.ErrData);
                                break;

                            default:
                                var comment = "";
                                if (!string.IsNullOrEmpty(element.userComment))
                                {
                                    comment += element.userComment;
                                }
                                DispachedOut(comment + RemoveLastLineEnd(element.OutValue));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DispachedOut(ex.Message);
            }
            
            Dispatcher.Invoke(new Action(() =>
            {
                progress.UnRegisterProc(packId);
            }));            
        }

        /// <summary>
        /// Strips only one trailing terminator: "OK\r\n\r\n" becomes "OK\r\n", and "OK\n" becomes
        /// "OK".
        /// </summary>
        private static string RemoveLastLineEnd(string value)
        {
            if(value.EndsWith("\r\n"))
            {
                return value.Substring(0, value.Length - 2);
            }

            return value.EndsWith("\n") ? value.Substring(0, value.Length - 1) : value;
        }

        /// <summary>
        /// The parse result only decides whether to keep the entry; the raw text s is what gets
        /// stored. Duplicates are skipped. With 32 entries the trim asks RemoveRange(0, 1), so the
        /// list settles at 31 entries. The list is then written back to Config.
        /// </summary>
        private void AddToHistList(string s)
        {
            CmdStatementIdentifier next = new CmdStatementIdentifier();
            var ss = next.Parse(s);
            if (string.IsNullOrEmpty(ss)) return;

            if (HistHint.Contains(EmptyList))
            {
                HistHint.Remove(EmptyList);
            }
            if (!HistHint.Contains(s))
            {
                HistHint.Add(s);
            }
            if (HistHint.Count > 30) HistHint.RemoveRange(0, HistHint.Count - 31);
            Config.LastGreisCommands = HistHint.ToArray();
        }

        public ClientDataPacket SendManualPack(ClientDataPacket packet)
        {
            try
            {
                // Packets go to _nav.ReceiverInfo.Uuid, not to the locked connection's Uuid.
                // Failures print the message and yield null, which OnEnterCrippled skips.
                return _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, packet);
            }
            catch (Exception ex)
            {
                DispachedOut(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Can be called from any thread. Dispatcher.Invoke is synchronous, so the caller waits
        /// until the text is on screen; output therefore keeps its order.
        /// </summary>
        public void DispachedOut(string data)
        {
            if (IsLogging)
            {
                WriteFile(Encoding.ASCII.GetBytes(data));
            }
            Dispatcher.Invoke(new Action<string>(ConnectionRead), data);
        }

        /// <summary>
        /// The log receives the raw bytes, while the screen gets a filtered copy. Each byte becomes
        /// a char; non-printables other than CR and LF show as '.'. For example 0x52 0x45 0x00 0x0A
        /// becomes "RE.\n", and the final newline is then stripped to give "RE.".
        /// </summary>
        private void DispachedOut(byte[] data)
        {
            if (IsLogging)
            {
                WriteFile(data);
            }
            var greis = new StringBuilder();
            foreach (var item in data.Select(b => (char)b))
            {
                if (IsPrintableCharacter(item) || item == '\r' || item == '\n')
                {
                    greis.Append(item);
                }
                else
                {
                    greis.Append('.');
                }
            }
            Dispatcher.Invoke(new Action<string>(ConnectionRead), RemoveLastLineEnd(greis.ToString()));
        }

        private static bool IsPrintableCharacter(char candidate)
        {
            // Inclusive range 0x20 through 0x7F.
            return (0x20 <= candidate) && (candidate <= 0x7f);
        }


        /// <summary>
        /// Each call adds one paragraph. Tokens of two letters, '~' or '|' followed by three
        /// uppercase hex digits, or "OK", are coloured. The document keeps at most 200 paragraphs:
        /// adding the 201st removes the oldest.
        /// </summary>
        private void ConnectionRead(string data)
        {
            var current = new Paragraph();
            var doc = RichCommandOut.Document;
            
            if (_crippled)
            {                
                current.Inlines.Add(new Run("> ") { Foreground = Brushes.Green });
            }
            var reg = new System.Text.RegularExpressions.Regex("(([A-Za-z~|][A-Za-z~|])[0-9A-F][0-9A-F][0-9A-F]|OK)");
            var m = reg.Match(data);            
            int last = 0;
            try
            {
                while (m.Success)
                {
                    var start = data.Substring(last, m.Index - last);
                    var end = data.Substring(m.Index, m.Length);
                    current.Inlines.Add(start);
                    var color = Brushes.Blue;
                    // Group 1 spans the whole alternation, so it equals "OK" only for the OK
                    // branch. Group 2 holds the two leading characters, so "ER005" turns firebrick
                    // while "RE00A" stays blue.
                    if (m.Groups[1].Value == "OK")
                    {
                        color = Brushes.Green;
                    }
                    if (m.Groups[2].Value == "ER")
                    {
                        color = Brushes.Firebrick;
                    }
                    current.Inlines.Add(new Run(end) { Foreground = color });
                    last = m.Index + m.Length;
                    m = m.NextMatch();
                }
                current.Inlines.Add(data.Substring(last));
            }
            catch (Exception)
            {
                
            }

            doc.Blocks.Add(current);
            if (doc.Blocks.Count > 200)
            {
                doc.Blocks.Remove(doc.Blocks.FirstBlock);
            }                

            RichCommandOut.ScrollToEnd();
        }

        private void HistClick(object sender, RoutedEventArgs e)
        {
            ShowHist();
        }

        /// <summary>
        /// Closes the console's own hint before opening the history popup, so only one list shows.
        /// Focus moves to the list so the keys in HelpListPreviewKeyDown work at once.
        /// </summary>
        private void ShowHist()
        {
            CommandConsole.HideHint();
            histPopup.IsOpen = true;
            HelpList.Focus();
        }

        private void HintInsertClick(object sender, RoutedEventArgs e)
        {
            var content = ((Button)sender).Content.ToString();
            InsertToCommandLine(content);
            CommandConsole.MyPopup.IsOpen = true;
        }

        /// <summary>
        /// Unlike SendClick, this calls OnEnter directly on the UI thread and does not add the
        /// command to history.
        /// </summary>
        private void HintSendClick(object sender, RoutedEventArgs e)
        {
            var content = ((Button)sender).Content.ToString();
            InsertToCommandLine(content);
            CommandConsole.MyPopup.IsOpen = false;
            OnEnter(content);
        }

        /// <summary>
        /// The placeholder is never copied into the command line. The caret is placed after the
        /// inserted text.
        /// </summary>
        private void InsertToCommandLine(string s)
        {
            if (s == EmptyList) return;
            histPopup.IsOpen = false;
            CommandConsole.CommandLine.Text = s;
            CommandConsole.CommandLine.SelectionStart = s.Length;
            CommandConsole.CommandLine.Focus();
        }

        /// <summary>
        /// Both keys act only while an item is selected. Return copies the item into the command
        /// line without sending it.
        /// </summary>
        private void HelpListPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (HelpList.SelectedItem == null) return;
            if (e.Key == Key.Return)
            {
                InsertToCommandLine(HelpList.SelectedItem.ToString());
            }
            if (e.Key == Key.Escape)
            {
                histPopup.IsOpen = false;
                CommandConsole.CommandLine.Focus();
            }
        }

        private void HelpListPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (HelpList.SelectedItem == null) return;
            InsertToCommandLine(HelpList.SelectedItem.ToString());
        }

        private void ClearClick(object sender, RoutedEventArgs e)
        {
            OutText = string.Empty;
            RichCommandOut.Document.Blocks.Clear();
        }

        private void StopClick(object sender, RoutedEventArgs e)
        {
            // Sends the fixed text "dm" through the same async path; it is not added to history.
            OnEnterAsync("dm");
        }

        private void SendClick(object sender, RoutedEventArgs e)
        {
            var text = CommandConsole.CommandLine.Text;
            if (string.IsNullOrEmpty(text)) return;
            var cmd = CommandConsole.CommandLine.Text;
            OnEnterAsync(cmd);
            AddToHistList(cmd);
        }

        /// <summary>
        /// Exceptions are caught inside the work item because an unhandled exception on a
        /// thread-pool thread ends the process.
        /// </summary>
        private void OnEnterAsync(string s)
        {
            ThreadPool.QueueUserWorkItem(a =>
            {
                try
                {
                    OnEnter(s);
                }
                catch (Exception ex)
                {                    
                    DispachedOut(ex.Message);
                }
            });
        }

        /// <summary>
        /// Toggles logging. Dialog or file errors are shown and logged instead of escaping the
        /// click handler.
        /// </summary>
        private void LogClick(object sender, RoutedEventArgs e)
        {            
            try
            {
                if (IsLogging)
                {
                    StopLogging();
                }
                else
                {
                    StartLogging();
                }
            }
            catch (Exception ex)
            {
                UIUtilities.ShowErrorMessageBox(ex.Message);
                Log.Write(ex);
            }
        }

        private void StopLogging()
        {
            _fileLogger.StopLog();
            IsLogging = false;
            LogFile = string.Empty;
        }

        /// <summary>
        /// Cancelling the save dialog gives an empty path, and logging stays off.
        /// </summary>
        private void StartLogging()
        {
            var path = UIUtilities.GetSaveFilePath("Log.log", LocalResources.Properties.Resources.SaveLogFileString, Config.Instance.LastPathLogFile, LocalResources.Properties.Resources.LogFilterString);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            _fileLogger.StartLog(path);
            IsLogging = true;
            LogFile = path;
        }

        /// <summary>
        /// Write errors are shown through BeginInvoke, so a pool-thread caller is not blocked by
        /// the message box and the command flow carries on.
        /// </summary>
        private void WriteFile(byte[] data)
        {
            try
            {
                _fileLogger.WriteFile(data);
            }
            catch (Exception ex)
            {
                Dispatcher.BeginInvoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
            }
        }

        #region IDisposable Members

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed guard makes repeated calls harmless. The file logger is released only on
        /// the Dispose() path, not from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _fileLogger.Dispose();
            }
            
            _disposed = true;
        }

        ~ManualInput()
        {
            Dispose(false);
        }
        #endregion
    }
}
