/*
 * Shows per-receiver metrics in a grid and runs a metrics collection over the client's receivers.
 * Start subscribes every receiver to the CycleSlipSnrInfo messages and keeps, per receiver, the
 * subscription id and an AccEpoch accumulator. Each epoch event is then decoded into an EpochInfo
 * and written to that receiver's row, as either the single epoch or the accumulated result. Stop,
 * which the Stop button, the client closing or a 30-minute gap can trigger, unsubscribes
 * everything and clears both maps. Changes to the receiver collection add or remove rows and
 * subscriptions mid-run, and the grid can be exported to Excel or printed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using AuxControls;
using C1.WPF.Excel;
using C1.WPF.FlexGrid;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using NetClient;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;
using Application = System.Windows.Application;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.MessageBox;

namespace NetHubControls.Views
{
    /// <summary>
    /// Interaction logic for ViewMetrics.xaml
    /// </summary>
    public partial class ViewMetrics : System.Windows.Controls.UserControl
    {
        private readonly NavigateParams _nav;
        /// <summary>
        /// Maps a receiver Uuid to the subscription id returned by ReceiverMessagesSubscribe; every
        /// read and write of this map and of _epochs is done under a lock on this map.
        /// </summary>
        private readonly Dictionary<UUID, UUID> _subscribers = new Dictionary<UUID, UUID>();
        /// <summary>
        /// Holds one accumulator per subscribed receiver, with the same keys as _subscribers; both
        /// are added and removed together.
        /// </summary>
        private readonly Dictionary<UUID, AccEpoch> _epochs = new Dictionary<UUID, AccEpoch>();

        private bool _first = true;
        /// <summary>
        /// Time of the last accepted epoch, reset by Start; OnEpoch compares against it to detect a
        /// gap longer than 30 minutes.
        /// </summary>
        private DateTime _lastTime;
        /// <summary>
        /// Only StopClick resets this counter, so after a Stop triggered by the client closing, the
        /// next run keeps counting from the old value.
        /// </summary>
        private decimal _sec;
        private readonly DispatcherTimer _clock = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public bool Running { get; set; }


        public MetricsTest MetricStatus { get; private set; }

        public ViewMetrics(NavigateParams nav)
        {
            _nav = nav;

            MetricStatus = new MetricsTest
            {
                Templates = new ObservableCollection<GridTemplate>(Config.Instance.MetricTemplates)
            };

            // The template must be set before Grid1.Init, which builds the grid columns from
            // MetricStatus.Template.Columns.
            MetricStatus.SetTemplate(Config.Instance.HubMetricTemplate);
            InitializeComponent();

            expGrid.Grid1.Resources.Add("FlexCombo", Resources["FlexCombo"]);
            expGrid.Grid1.Init(MetricStatus.Template.Columns, new NetControlLibrary.Views.CycleSlips.RowCellFactory());

            // The handler is attached before existing receivers are listed, so receivers added
            // later also get rows.
            _nav.Client.Data.Receivers.CollectionChanged += ReceiversChanged;

            foreach (var receiver in _nav.Client.Data.Receivers)
            {
                // Every known receiver gets a row, first hidden and then rendered according to its
                // current connection state.
                expGrid.Grid1.AddRow(receiver.Uuid, receiver.StaticInfo.Name);
                expGrid.Grid1.RowSetVisibility(receiver.Uuid, false);
                expGrid.Grid1.RenderRow(receiver.Uuid, receiver.StatusInfo.Connected);

                receiver.PropertyChanged += ConnectionChanged;
            }
            // The empty row is added once, after all current receivers; rows for receivers added
            // later come from InsertRow.
            expGrid.Grid1.AddEmptyRow();

            templates.Content = new MetricTemplateControl(expGrid.Grid1, MetricStatus);

            // The run's time, in whole seconds since Start.
            _clock.Tick += (s, e) =>
            {
                _sec++;
                timer.Text = TimeSpan.FromSeconds((double)_sec).ToString();
            };
        }

        /// <summary>
        /// Only Add and Remove are handled; other collection actions leave rows and subscriptions
        /// as they are. Grid changes go through Dispatcher.Invoke because the event may be raised
        /// off the UI thread.
        /// </summary>
        private void ReceiversChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var receiver in e.NewItems.OfType<ClientDataReceiver>())
                    {
                        receiver.PropertyChanged += ConnectionChanged;
                        var rec = receiver;
                        // A receiver whose name is still empty gets no row here; ConnectionChanged
                        // inserts it once its StatusInfo reports it connected.
                        if (!string.IsNullOrEmpty(rec.StaticInfo.Name))
                            Dispatcher.Invoke(() => expGrid.Grid1.InsertRow(rec.Uuid, rec.StaticInfo.Name));
                        // A receiver added during a run is subscribed only while the metrics state
                        // is Started or Accumulation.
                        if (MetricStatus.State == MetricState.Started || MetricStatus.State == MetricState.Accumulation)
                        {
                            // The key is checked again inside the work item, because Start or
                            // another work item may add the same receiver between this check and
                            // the queued call; Dictionary.Add would throw on the duplicate.
                            lock (_subscribers)
                            if (!_subscribers.Keys.Contains(receiver.Uuid))
                            {
                                ThreadPool.QueueUserWorkItem(
                                    c =>
                                    {
                                        lock (_subscribers)
                                        {
                                            if (_subscribers.ContainsKey(rec.Uuid)) return;
                                            // The subscribe call runs while the lock is held, so
                                            // epoch handling that needs the lock waits until both
                                            // maps have the new entry.
                                            _subscribers.Add(rec.Uuid, _nav.Client.WcfClient.ReceiverMessagesSubscribe(rec.Uuid, CycleSlipSnrInfo.Messages.ToArray()));
                                            _epochs.Add(rec.Uuid, new AccEpoch());
                                        }
                                    });
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var receiver in e.OldItems.OfType<ClientDataReceiver>())
                    {
                        var rec = receiver;
                        // The row is removed at once on the UI thread, while the unsubscribe is
                        // queued to the thread pool.
                        Dispatcher.Invoke(() => expGrid.Grid1.RemoveRow(rec.Uuid));
                        receiver.PropertyChanged -= ConnectionChanged;
                        var closedRec = receiver;
                        // The catch logs failures of the unsubscribe call, since an exception left
                        // unhandled on a thread-pool thread would end the process.
                        ThreadPool.QueueUserWorkItem(c =>
                        {
                            try
                            {
                                lock (_subscribers)
                                {
                                    // Dictionary keys are unique, so at most one subscription
                                    // matches; when no run is active nothing matches and both
                                    // Remove calls do nothing.
                                    foreach (var subscription in _subscribers.Where(s => s.Key == closedRec.Uuid))
                                        _nav.Client.WcfClient.ReceiverMessagesUnsubscribe(subscription.Value);
                                    _subscribers.Remove(closedRec.Uuid);
                                    _epochs.Remove(closedRec.Uuid);
                                }
                            }
                            catch (Exception ex)
                            {
                                NetControlLibrary.Log.Write(ex);
                            }
                        });
                    }
                    break;
            }
        }
        /// <summary>
        /// Reacts to property changes of a receiver; only StatusInfo and StaticInfo are handled,
        /// and any exception is logged instead of reaching the sender.
        /// </summary>
        private void ConnectionChanged(object sender, PropertyChangedEventArgs e)
        {

            try
            {
                var receiver = sender as ClientDataReceiver;
                if (receiver == null) return;
                switch (e.PropertyName)
                {
                    case "StatusInfo":
                        Dispatcher.Invoke(() =>
                        {
                            // A receiver that becomes connected is inserted in case it has no row
                            // yet, and the row is re-rendered with the new state whether connected
                            // or not.
                            if (receiver.StatusInfo.Connected)
                                expGrid.Grid1.InsertRow(receiver.Uuid, receiver.StaticInfo.Name);
                            expGrid.Grid1.RenderRow(receiver.Uuid, receiver.StatusInfo.Connected);
                        });
                        break;
                    case "StaticInfo":
                        // A StaticInfo change passes the receiver's current name to CheckRow.
                        Dispatcher.Invoke(() => expGrid.Grid1.CheckRow(receiver.Uuid, receiver.StaticInfo.Name));
                        break;
                }
            }
            catch (Exception ex)
            {
                NetControlLibrary.Log.Write(ex);
            }
        }

        private void StartClick(object sender, RoutedEventArgs e)
        {
            // A run already going on goes on.
            if (MetricStatus.State == MetricState.Started || MetricStatus.State == MetricState.Accumulation)
                return;
            // Resetting the time makes the 30-minute gap count from this Start when no epoch has
            // arrived yet.
            _lastTime = DateTime.UtcNow;
            lock (_subscribers)
                foreach (var reciever in _nav.Client.Data.Receivers)
                {
                    // Only receivers present at Start are subscribed here; ones added later are
                    // subscribed by ReceiversChanged while the run lasts.
                    _subscribers.Add(reciever.Uuid, _nav.Client.WcfClient.ReceiverMessagesSubscribe(reciever.Uuid, CycleSlipSnrInfo.Messages.ToArray()));
                    _epochs.Add(reciever.Uuid, new AccEpoch());
                }
            // The maps are filled before the epoch handler is attached, so the first epoch already
            // finds its receiver.
            _nav.Client.EpochEvent += ClientEpochEvent;

            MetricStatus.Start();
            // The closing handler is detached again in Stop, so it fires at most once per run.
            _nav.Client.WcfClientClosing += StopByClosing;
            MetricStatus.State = MetricState.Started;
            _clock.Start();
        }

        private void StopByClosing(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Stop can be reached from the Stop button, the client-closing event or OnEpoch on the
        /// epoch thread, so stopping the clock is queued to the dispatcher.
        /// </summary>
        private void Stop()
        {
            // Detaching the epoch handler first keeps new epochs from being handled while the
            // subscriptions are removed.
            _nav.Client.EpochEvent -= ClientEpochEvent;
            MetricStatus.Stop();
            Dispatcher.BeginInvoke(new Action(_clock.Stop));

            lock (_subscribers)
            {
                foreach (var subscription in _subscribers)
                    _nav.Client.WcfClient.ReceiverMessagesUnsubscribe(subscription.Value);
                _subscribers.Clear();
                _epochs.Clear();
            }

            _nav.Client.WcfClientClosing -= StopByClosing;
        }

        /// <summary>
        /// Each epoch is routed by its subscriber id to the receiver that owns that subscription.
        /// The matching entries are copied under the lock, so the lock is not held while the grid
        /// is updated on the UI thread.
        /// </summary>
        private void ClientEpochEvent(object sender, EpochDataArgs epochDataArgs)
        {
            // Epochs that arrive after the state becomes Stopped are ignored.
            if (MetricStatus.State == MetricState.Stopped) return;
            try
            {
                foreach (var epoch in epochDataArgs.Epoches)
                {
                    var e = epoch;
                    KeyValuePair<UUID, UUID>[] subscribers;
                    lock (_subscribers)
                        subscribers = _subscribers.Where(s => s.Value == e.Subscriber).ToArray();
                    foreach (var curSubscriber in subscribers)
                    {
                        // OnEpoch may call Stop, which clears _epochs; the lookup below then
                        // throws and the outer catch ends the handling of this event.
                        var epochInfo = OnEpoch(epoch);
                        var reciever = curSubscriber.Key;
                        AccEpoch accEpoch;
                        lock (_subscribers)
                            accEpoch = _epochs[reciever];
                        // The row number passed is the count read before UpdateEpoch plus one:
                        // with 4 epochs recorded, this epoch is shown as number 5.
                        if (!MetricStatus.Template.EpochsAcc)
                            Dispatcher.Invoke(
                                () =>
                                    expGrid.Grid1.FillDataRow(epochInfo, accEpoch.Epochs + 1, reciever));

                        accEpoch.UpdateEpoch(epochInfo);

                        // In accumulating mode the row shows ResultEpoch of all epochs so far,
                        // numbered with the count after the update.
                        if (MetricStatus.Template.EpochsAcc)
                            Dispatcher.Invoke(
                                () =>
                                    expGrid.Grid1.FillDataRow(accEpoch.ResultEpoch(), accEpoch.Epochs,
                                        reciever));
                    }
                }

                // Accumulate is called once per event, after all its epochs, even when none
                // matched a subscriber.
                MetricStatus.Accumulate();
            }
            catch (Exception e)
            {
                // Errors are written to the console and are not shown to the user.
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Builds one EpochInfo from an epoch's messages. Each message is decoded, only results
        /// with the Telneren data code are kept, and they are stored by Header before
        /// RcInfoParseMsg.Parse turns the map into an EpochInfo.
        /// </summary>
        private EpochInfo OnEpoch(EpochData epochData)
        {
            var now = DateTime.UtcNow;
            // If no epoch came for more than 30 minutes since the last one (or the start), the run
            // stops and no epoch info is returned.
            if (now - _lastTime > TimeSpan.FromMinutes(30))
            {
                // A gap of 31 minutes stops the run and returns null; a gap of 29 minutes just
                // updates _lastTime.
                Stop();
                return null;
            }
            _lastTime = now;

            var epoch = new Dictionary<string, DecoderBuffElement>();

            foreach (var el in epochData.Messages
                .Select(messageData => new { messageData, msgId = messageData.MessageId })
                .Select(
                    a =>
                        new
                        {
                            message = NetTelnerenDecoder.Decode(a.messageData),
                            key = a.msgId
                        }).Where(messageData => messageData.message.DataCode == DecoderDataCode.Telneren)
                    .Where(a => !epoch.ContainsKey(a.key))
                    .Select(a => a.message))
            {
                epoch.Add(el.Header, el);
            }

            return RcInfoParseMsg.Parse(epoch);
        }

        private void StopClick(object sender, RoutedEventArgs e)
        {
            // The counter is reset before stopping, so the next Start counts from zero; the shown
            // text keeps its last value until the next tick.
            _sec = 0;
            Stop();
        }
        private void SaveToExcel(object sender, RoutedEventArgs e)
        {
            // The suggested name is built from the current UTC time down to the minute, and only
            // .xlsx files are offered.
            var fname = UIUtilities.GetSaveFilePath(
                string.Format(CultureInfo.InvariantCulture, "Metrics_{0:yyyy_MM_dd_HH_mm}",
                    DateTime.UtcNow),
                "Save Metrics To Excel",
                Environment.SpecialFolder.Personal.ToString(),
                "Excel Files (*.xlsx)|*.xlsx");

            // A null or empty path is treated as a cancelled dialog and nothing is written.
            if (string.IsNullOrEmpty(fname))
                return;

            // The workbook is built in full before the file is opened.
            var excel = GetExcel();
            // FileMode.Create overwrites an existing file. A file that cannot be written shows its
            // error.
            try
            {
                using (var fs = File.Open(fname, FileMode.Create))
                    excel.Save(fs);
            }
            catch (Exception ex) { UIUtilities.ShowErrorMessageBox(ex.Message); }
            
        }

        /// <summary>
        /// Copies the grid into the first sheet of a new workbook: grid cell (r, c) goes to sheet
        /// cell (r + 1, c + 1), leaving row 0 for column names and column 0 for row headers. Grid
        /// cell (0, 0) thus lands at sheet cell (1, 1).
        /// </summary>
        private C1XLBook GetExcel()
        {

            C1XLBook book = new C1XLBook();

            XLSheet sheet = book.Sheets[0];
            var f1 = new XLFont("Arial", 10, false, false);
            var s1 = new XLStyle(book) { BackColor = System.Windows.Media.Colors.GhostWhite, Font = f1, ForeColor = System.Windows.Media.Colors.SlateBlue };

            var f2 = new XLFont("Arial", 9, false, false);
            //write data
            foreach (Row row in expGrid.Grid1.Rows)
            {

                foreach (Column col in expGrid.Grid1.Columns)
                {
                    // A new style is made for each cell; even grid rows get a white background and
                    // odd rows ghost white.
                    XLStyle s2 = new XLStyle(book) 
                    { BackColor = row.Index % 2 == 0 ? System.Windows.Media.Colors.White : System.Windows.Media.Colors.GhostWhite,
                      Font = f2,
                      BorderColorBottom = System.Windows.Media.Colors.LightGray,
                      BorderColorRight = System.Windows.Media.Colors.LightGray,
                      BorderColorTop = System.Windows.Media.Colors.LightGray,
                      BorderColorLeft = System.Windows.Media.Colors.LightGray
                    };

                    var value = expGrid.Grid1[row.Index, col.Index];

                    // Only non-null values in double columns are rounded and colored; other cells
                    // keep their value and have no fore color set.
                    if (value != null && expGrid.Grid1.Columns[col.Index].DataType == typeof(double))
                    {
                        value = Math.Round((double)value, 2);
                        // A value counts as out of range only when both a maximum and a minimum
                        // exist for its column: with a maximum of 5, a value of 7.456 is stored as
                        // 7.46 in dark red.
                        var outOfRange = expGrid.Grid1.ColumnMax.ContainsKey(col.ColumnName) &&
                                         expGrid.Grid1.ColumnMin.ContainsKey(col.ColumnName) &&
                                         ((double)value > expGrid.Grid1.ColumnMax[col.ColumnName] ||
                                          (double)value < expGrid.Grid1.ColumnMin[col.ColumnName]);
                        s2.ForeColor = outOfRange
                            ? System.Windows.Media.Colors.DarkRed
                            : System.Windows.Media.Colors.Black;
                    }

                    sheet[row.Index + 1, col.Index + 1].SetValue(value, s2);
                }
            }

            //write row headers
            foreach (Row curRow in expGrid.Grid1.Rows)
            {
                sheet[curRow.Index + 1, 0].SetValue(expGrid.Grid1.RowHeaders[curRow.Index, 0], s1);
            }

            //write column headers
            foreach (Column curColumn in expGrid.Grid1.Columns)
            {
                sheet[0, curColumn.Index + 1].SetValue(expGrid.Grid1.Columns[curColumn.Index].ColumnName, s1);
            }
            // The top-left corner cell gets no value, only the header style.
            sheet[0, 0].Style = s1;
            // The row-header column is set to 120 pixels, converted to the twips that the sheet
            // width uses.
            sheet.Columns[0].Width = C1XLBook.PixelsToTwips(120);
            return book;

        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            // Print errors are shown in a message box instead of being thrown.
            try { expGrid.Grid1.Print("metrics.txt", ScaleMode.PageWidth, new Thickness(50, 100, 50, 50), 100); }
            catch (Exception ex) { UIUtilities.ShowErrorMessageBox(ex.Message); }
        }
    }

    
}
