/*
 * Shows cycle-slip statistics for one receiver on four channels: GPS L1/P2 and GLONASS P1/P2. In
 * net view it also fills a metrics grid row for the receiver. Start resets the statistics and, if
 * the receiver is connected, hooks the client's epoch and closing events and subscribes to the
 * receiver's messages. Each matching epoch is decoded, parsed, written to the grid, folded into
 * the statistics and pushed to the display controls. Stop undoes the hooks and the subscription
 * and runs from the Stop button, from client closing, or when more than 30 minutes separate
 * epochs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using NetClient;
using NetControlLibrary.Core;
using NetControlLibrary.Views.CycleSlips;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewReceiverCycleSlips
    /// </summary>
    public partial class ViewReceiverCycleSlips
    {
        /// <summary>
        /// Accumulates parsed epochs for the grid's accumulated mode; Start replaces it with a new
        /// instance.
        /// </summary>
        AccEpoch _accEpoch = new AccEpoch();
        /// <summary>
        /// Per-satellite latch state keyed by string, which CycleSlipStatisticInfo reads and
        /// updates together with _statistics.
        /// </summary>
        readonly Dictionary<string, CycleSlipSatLatchInfo> _satLatchDict = new Dictionary<string, CycleSlipSatLatchInfo>();
        readonly List<CycleSlipStatisticInfo> _statistics = new List<CycleSlipStatisticInfo>();
        /// <summary>
        /// UTC time of Start or of the last processed epoch, used for the 30-minute gap check.
        /// </summary>
        DateTime _lastTime;
        /// <summary>
        /// Returned by the subscribe call; it filters incoming epochs and is passed back when
        /// unsubscribing.
        /// </summary>
        UUID _subscriber;
        /// <summary>
        /// Row counter for FillDataRow: Start sets it to zero and it is incremented before each row
        /// fill.
        /// </summary>
        int _epochs;
        public NavigateParams Nav { get; set; }
        public MetricsTest MetricStatus { get; private set; }
        public ReceiverStatusInfo StatusInfo { get; private set; }
        public bool IsNetView { get { return Controller.IsNetView; } }

        public ViewReceiverCycleSlips(NavigateParams nav)
        {
            Nav = nav;
            StatusInfo = Nav.ReceiverInfo.StatusInfo;
            MetricStatus = new MetricsTest(){Templates = new ObservableCollection<GridTemplate>(Config.Instance.MetricTemplates)};
            MetricStatus.SetTemplate(Config.Instance.MetricTemplate);
            InitializeComponent();

            // These four system and signal pairs must match the lookups in UpdateControls; a
            // missing pair gives FirstOrDefault a null to pass to Update.
            _statistics.Add(new CycleSlipStatisticInfo(SatSystem.GPS, Signal.L1));
            _statistics.Add(new CycleSlipStatisticInfo(SatSystem.GPS, Signal.P2));
            _statistics.Add(new CycleSlipStatisticInfo(SatSystem.GLO, Signal.P1));
            _statistics.Add(new CycleSlipStatisticInfo(SatSystem.GLO, Signal.P2));

            DataContext = new TransferViewModel(_statistics);

            // The metrics grid and template control are set up only in net view.
            if (!IsNetView)
                return;

            expGrid.grid1.Init(MetricStatus.Template.Columns, new MyCellFactory());
            expGrid.grid1.AddRow(nav.ReceiverInfo.Uuid, "Average SNR");
            templates.Content = new Controls.MetricTemplateControl(expGrid.grid1, MetricStatus);
        }

        void ClientEpochEvent(object sender, EpochDataArgs epochDataArgs)
        {
            // The client event can carry epochs for other subscriptions, so only those with this
            // view's subscriber id are processed, in their original order.
            var epochs = epochDataArgs.Epoches.Where(epochData => epochData.Subscriber == _subscriber);
            foreach (var ep in epochs)
                OnEpoch(ep);
        }

        void OnEpoch(EpochData epochData)
        {
            var utcNow = DateTime.UtcNow;
            // An epoch arriving 31 minutes after the previous one stops the view and is itself
            // dropped.
            if (utcNow - _lastTime > TimeSpan.FromMinutes(30))
            {
                Stop();
                return;
            }
            _lastTime = utcNow;

            // Only decoded Telneren messages are kept, keyed by header, for RcInfoParseMsg.
            var epoch = new Dictionary<string, DecoderBuffElement>();
            // The query is lazy, so the ContainsKey filter sees headers already added by earlier
            // passes of the foreach below.
            var decodes = epochData.Messages
                .Select(messageData => new { messageData, messageId = messageData.MessageId })
                .Select(a => new { a, message = NetTelnerenDecoder.Decode(a.messageData) })
                .Where(a => a.message.DataCode == DecoderDataCode.Telneren)
                .Where(a => !epoch.ContainsKey(a.a.messageId))
                .Select(a => a.message);
            foreach (var decode in decodes)
                epoch.Add(decode.Header, decode);

            var info = RcInfoParseMsg.Parse(epoch);
            // With EpochsAcc off, each row shows this epoch's info; with it on, the row shows the
            // accumulated result. The accumulator is updated in both modes. Dispatcher.Invoke
            // blocks until the grid update has run on the control's dispatcher thread.
            if (!MetricStatus.Template.EpochsAcc)
                Dispatcher.Invoke(() => expGrid.grid1.FillDataRow(info, ++_epochs));
            _accEpoch.UpdateEpoch(info);
            if (MetricStatus.Template.EpochsAcc)
                Dispatcher.Invoke(() => expGrid.grid1.FillDataRow(_accEpoch.ResultEpoch(), ++_epochs));

            CycleSlipStatisticInfo.OnEpochData(_satLatchDict, _statistics, info);
            UpdateControls();

            MetricStatus.Accumulate();
        }

        private void UpdateControls()
        {
            try
            {
                // An exception in any call skips the remaining updates for this epoch; it is
                // logged and not rethrown, so epoch processing continues.
                Dispatcher.Invoke(
                    () => allCycleSlips.GpsL1.Update(
                        _statistics.Where(s => s.System == SatSystem.GPS && s.Signal == Signal.L1).FirstOrDefault()));
                Dispatcher.Invoke(
                    () => allCycleSlips.GpsL2.Update(
                        _statistics.Where(s => s.System == SatSystem.GPS && s.Signal == Signal.P2).FirstOrDefault()));

                Dispatcher.Invoke(
                    () => allCycleSlips.GlnL1.Update(
                        _statistics.Where(s => s.System == SatSystem.GLO && s.Signal == Signal.P1).
                            FirstOrDefault()));
                Dispatcher.Invoke(
                    () => allCycleSlips.GlnL2.Update(
                        _statistics.Where(s => s.System == SatSystem.GLO && s.Signal == Signal.P2).
                            FirstOrDefault()));
            }
            catch (Exception exc)
            {
                Log.Write(exc);
            }
        }

        private void Start(object sender, RoutedEventArgs e)
        {
            Start();
        }

        private void Stop(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void Start()
        {
            // Statistics and the accumulator are cleared before the connection check, so the
            // display resets even when nothing is subscribed.
            CycleSlipStatisticInfo.Reset(_satLatchDict, _statistics);
            _accEpoch = new AccEpoch();
            UpdateControls();

            if (!Nav.ReceiverInfo.StatusInfo.Connected)
                return;

            // Setting the time before subscribing makes the first epoch's gap check measure from
            // Start.
            _lastTime = DateTime.UtcNow;
            Nav.Client.EpochEvent += ClientEpochEvent;
            _subscriber = Nav.Client.WcfClient.ReceiverMessagesSubscribe(Nav.ReceiverInfo.Uuid, CycleSlipSnrInfo.Messages.ToArray());
            MetricStatus.Start();
            Nav.Client.WcfClientClosing += StopByClosing;
            _epochs = 0;
        }

        void StopByClosing(object sender, EventArgs e)
        {
            Stop();
        }

        void Stop()
        {
            Nav.Client.EpochEvent -= ClientEpochEvent;
            Nav.Client.WcfClient.ReceiverMessagesUnsubscribe(_subscriber);
            Nav.Client.WcfClientClosing -= StopByClosing;
            MetricStatus.Stop();
        }

        private void ConnectedChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to StatusInfo re-render the row with the current connection state.
            if (e.PropertyName != "StatusInfo") return;
            Dispatcher.Invoke(() => expGrid.grid1.RenderRow(Nav.ReceiverInfo.Uuid, Nav.ReceiverInfo.StatusInfo.Connected));
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Paired with the unsubscribe in UserControlUnloaded; the row is also rendered once
            // here for the initial state.
            Nav.ReceiverInfo.PropertyChanged += ConnectedChanged;
            expGrid.grid1.RenderRow(Nav.ReceiverInfo.Uuid, Nav.ReceiverInfo.StatusInfo.Connected);
        }

        private void UserControlUnloaded(object sender, RoutedEventArgs e)
        {
            Nav.ReceiverInfo.PropertyChanged -= ConnectedChanged;
        }

        private void GoToMetricsClick(object sender, RoutedEventArgs e)
        {
            var window = UiHelper.GetParentWindow(this);
            if (window == null)
                return;

            // Finds the NavigatePanel by name in the parent window and switches it to the Metrics
            // tab; with no window or panel found, nothing happens.
            var navigatePanel = UiHelper.FindChild<UserControl>(window, "NavigatePanel") as INavigatePanel;
            if (navigatePanel == null)
                return;

            navigatePanel.NavigateToTab("Metrics");
        }
    }
}
