/*
 * Hosts one chart per spectrum band in mainGrid, a PlotList of items and a summary view, and links
 * them by matching each element's Tag string against a band name or "Summary". Loading goes
 * through Init(ReceiverSpectrum) or FileLoaded, which fill the title and status panel first.
 * InitPlotList then shows, hides and enables list items, and each chart whose Tag equals a
 * spectrum's band receives that spectrum. Selecting a list item shows the matching chart, and
 * several other public methods forward one command to every chart in mainGrid. DataContext holds
 * the loaded spectra, and while it is null SavePlots does nothing.
 */
namespace SpectrumControls {
    using System;
    using System.IO;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Linq;
    using AuxControls;
    using BraleTra.ServiceTypes;

    /// <summary>
    /// Interaction logic for AllSpectrumGraphsControl.xaml
    /// </summary>
    public partial class AllSpectrumGraphsControl : UserControl, ISpectrumControl, IFilter {
        /// <summary>
        /// Set false by InitDyn and true by FileLoaded once a loaded file's plots have been shown;
        /// nothing in this class reads it.
        /// </summary>
        public bool Cashed { get; set; }

        public AllSpectrumGraphsControl() {
            InitializeComponent();
            // Starts with no data, so SavePlots returns at once until spectra are loaded.
            DataContext = null;
        }

        /// <summary>
        /// Unlike Init, this initializes only the first chart matching each band and skips the
        /// per-spectrum enable check, PostProcess and SetMax. It also hides the status panel.
        /// </summary>
        public void InitDyn(SpectrumData[] spectrumDatas, int nAver) {
            Cashed = false;
            DataContext = spectrumDatas;
            this.InitPlotList(spectrumDatas.Select(sp => sp.Band).ToArray());
            foreach (var data in spectrumDatas) {
                // Only chart children have their Tag read, so every chart needs a non-null Tag.
                // The break after the first match leaves any further chart with the same Tag
                // untouched.
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl }
                                          into sccc where sccc.chart != null where sccc.frEl.Tag.ToString() == data.Band.ToString() select sccc.chart)) {
                    spectrumC1ChartControl.Init(data, nAver);
                    break;
                }
            }
            ClearStatus();
            // Enables the last PlotList item whatever the data holds; with five items that is
            // index 4.
            EnablePlot(PlotList.Items.Count - 1);
        }

        /// <summary>
        /// Leaves visible only the items whose Tag matches a band, disables the rest, and always
        /// shows and enables Summary. Every item needs a non-null Tag, or ToString throws.
        /// </summary>
        public void InitPlotList(Bands[] bands) {
            foreach (var frameworkElement in PlotList.Items.OfType<FrameworkElement>()) {
                frameworkElement.Visibility = System.Windows.Visibility.Collapsed;
                frameworkElement.IsEnabled = true;
            }
            foreach (Bands band1 in bands) {
                var band = band1;
                foreach (var frameworkElement in from frameworkElement in PlotList.Items.OfType<FrameworkElement>() where band.ToString() == frameworkElement.Tag.ToString() select frameworkElement) {
                    frameworkElement.Visibility = System.Windows.Visibility.Visible;
                }
            }
            // The cross join repeats each non-matching item once per band, which only sets
            // IsEnabled again. With an empty bands array it yields nothing, so no item is
            // disabled.
            foreach (var frameworkElement in from band1 in bands from frameworkElement in PlotList.Items.OfType<FrameworkElement>() where !bands.Select(b => b.ToString()).Contains(frameworkElement.Tag.ToString()) select frameworkElement) {
                frameworkElement.IsEnabled = false;
            }
            // Runs last so the Summary item stays visible and enabled even though its Tag matches
            // no band and the previous loop disabled it.
            foreach (var frameworkElement in
                from frameworkElement in PlotList.Items.OfType<FrameworkElement>()
                where frameworkElement.Tag.ToString() == "Summary"
                select frameworkElement) {
                frameworkElement.Visibility = System.Windows.Visibility.Visible;
                frameworkElement.IsEnabled = true;
            }
        }

        public void SetMax() {
            foreach (var spectrumC1ChartControl in mainGrid.Children.OfType<FrameworkElement>().OfType<SpectrumC1ChartControl>()) {
                spectrumC1ChartControl.SetMax();
            }
        }

        public void Init(SpectrumData[] spectrumDatas, int nAver) {
            DataContext = spectrumDatas;
            this.InitPlotList(spectrumDatas.Select(sp => sp.Band).ToArray());
            // i counts matched charts, not spectra, and is used as the PlotList index. The first
            // matched chart drives item 0, the second item 1, and a spectrum with no matching
            // chart does not advance it.
            int i = 0;
            foreach (var data in spectrumDatas) {
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl} into sccc where sccc.chart != null where sccc.frEl.Tag.ToString() == data.Band.ToString() select sccc.chart)) {
                    InitPlot(spectrumC1ChartControl, data, i++, nAver);
                    spectrumC1ChartControl.SetMax();
                }
            }
            // Enables the last item afterwards even if InitPlot just disabled it for an empty
            // spectrum.
            EnablePlot(PlotList.Items.Count - 1);
        }

        /// <summary>
        /// Title, date and status are filled before the charts. Conditions and receiver_info are
        /// dereferenced unchecked, so they must be set.
        /// </summary>
        public void Init(ReceiverSpectrum receiverSpectrum) {
            if (receiverSpectrum == null) {
                throw new ArgumentNullException();
            }
            SetDate(receiverSpectrum.date);
            SetStatus(receiverSpectrum.Conditions, receiverSpectrum.receiver_info.devices);
            SetTitle(receiverSpectrum.title);
            Init(receiverSpectrum.Spectrums, receiverSpectrum.Conditions.n_aver);
        }

        /// <summary>
        /// Shows the chart of the selected item's band, or the summary for the Summary item.
        /// </summary>
        public void PlotSelected(object sender, RoutedEventArgs e){
            // The sender must be a FrameworkElement with a non-null Tag, and every chart needs a
            // non-null Tag too.
            var tag = ((FrameworkElement)sender).Tag.ToString();
            foreach (var chart in mainGrid.Children.OfType<SpectrumC1ChartControl>()) {
                chart.Visibility = chart.Tag.ToString() == tag ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
            SummaryControl.Visibility = tag == "Summary" ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// A spectrum with no points is still passed to the chart, but its list item is disabled
        /// and PostProcess is skipped.
        /// </summary>
        private void InitPlot(SpectrumC1ChartControl plot, SpectrumData spectrumData, int plotNumber, int nAver) {
            plot.Init(spectrumData, nAver);
            if (spectrumData.SpectrumPoints.Count > 0) {
                EnablePlot(plotNumber);
                plot.PostProcess();
            }
            else {
                DisablePlot(plotNumber);
            }
        }

        /// <summary>
        /// An out-of-range number is swallowed by the catch, and an item that is not a UIElement is
        /// ignored, so a bad index never reaches the caller.
        /// </summary>
        public void EnablePlot(int number) {
            try {
                var uie = PlotList.Items[number] as UIElement;
                if (uie != null) {
                    uie.IsEnabled = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles bad indexes and non-UIElement items silently, the same way EnablePlot does.
        /// </summary>
        public void DisablePlot(int number) {
            try {
                var uie = PlotList.Items[number] as UIElement;
                if (uie != null) {
                    uie.IsEnabled = false;
                }
            }
            catch (Exception) { }
        }

        public void SetTitle(string title) {
            titleTb.Text = title;
            titleTb.Visibility = System.Windows.Visibility.Visible;
        }

        public void SetDate(DateTime date) {
            // Shown in the current culture's default date and time format.
            statusControl.time.Text = date.ToString();
            statusControl.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Any exception while binding is swallowed, leaving the panel as it stood at the failing
        /// step.
        /// </summary>
        public void SetStatus(SpectrumCondition spectrumConditions, Device[] devices) {
            try {
                statusControl.conditions.DataContext = spectrumConditions;
                statusControl.devices.DataContext = devices;
                statusControl.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception) {
            }
        }

        public void ShowAgc(bool visibility) {
            foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                    select new { frEl, chart = frEl as SpectrumC1ChartControl } into sccc where sccc.chart != null select sccc.chart)) {
                spectrumC1ChartControl.ShowAGC(visibility);
            }
        }

        public void ShowHarm(bool visibility) {
            foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                    select new { frEl, chart = frEl as SpectrumC1ChartControl } into sccc where sccc.chart != null select sccc.chart)) {
                spectrumC1ChartControl.ShowHarm(visibility);
            }
        }

        public void ShowMid(bool visibility) {
            foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                    select new { frEl, chart = frEl as SpectrumC1ChartControl } into sccc where sccc.chart != null select sccc.chart)) {
                spectrumC1ChartControl.ShowMid(visibility);
            }
        }

        /// <summary>
        /// Nulling DataContext makes SavePlots return early. An exception from any chart ends the
        /// loop and skips the remaining steps silently.
        /// </summary>
        public void Clear() {
            try {
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl }
                                          into sccc where sccc.chart != null select sccc.chart)) {
                    spectrumC1ChartControl.ClearPlotter();
                }
                ClearStatus();
                this.DataContext = null;
            }
            catch (Exception) {
            }
        }

        public void AddHarmonic(DoubleOption harmonic) {
            foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                    select new { frEl, chart = frEl as SpectrumC1ChartControl } into sccc where sccc.chart != null select sccc.chart)) {
                spectrumC1ChartControl.AddHarmonic(harmonic);
            }
        }

        /// <summary>
        /// The null check runs on the calling thread. Dispatcher.Invoke then adds each harmonic to
        /// every chart on the UI thread and blocks until that is done.
        /// </summary>
        public void InitHarmonics(DoubleOption[] harmonics) {
            if (harmonics == null) {
                throw new ArgumentNullException("harmonics");
            }
            Dispatcher.Invoke(new Action(delegate {
                foreach (var harm in harmonics) {
                    AddHarmonic(harm);
                }
            }));
        }

        public void ClearStatus() {
            try {
                // Hidden keeps the panel's layout space, whereas Collapsed would release it.
                statusControl.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The first chart that throws ends the loop without notice, so the charts after it are not
        /// processed.
        /// </summary>
        public void PostProcess() {
            try {
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl } into sccc where sccc.chart != null select sccc.chart)) {
                    spectrumC1ChartControl.PostProcess();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Invoke runs synchronously, so Cashed turns true only after the plots are built. A base
        /// object that is not a ReceiverSpectrum becomes null, and Init throws
        /// ArgumentNullException, which reaches the caller and leaves Cashed unchanged.
        /// </summary>
        public void FileLoaded(ReceiverSpectrumBase receiverSpectrum) {
            Dispatcher.Invoke(new Action(() => ShowPlots(receiverSpectrum as ReceiverSpectrum)));
            Cashed = true;
        }

        public void ShowPlots(ReceiverSpectrum receiverSpectrums) {
            Init(receiverSpectrums);
        }

        /// <summary>
        /// Saves each item's visible charts into a subfolder named by folder under the base path
        /// from UIUtilities.GetNewSaveFolderPath. A null or empty base path cancels the save.
        /// </summary>
        public void SavePlots(string folder) {
            if (DataContext == null) {
                return;
            }
            string baseFolder = UIUtilities.GetNewSaveFolderPath(Environment.SpecialFolder.MyPictures.ToString());
            if (String.IsNullOrEmpty(baseFolder)) {
                return;
            }
            string plotsFolder = Path.Combine(baseFolder, folder);
            if (!Directory.Exists(plotsFolder)) {
                Directory.CreateDirectory(plotsFolder);
            }
            // Remembers the first selected item so that its view can be restored after the loop
            // has stepped through every item.
            ListViewItem lvi = null;
            if (PlotList.SelectedItems.Count > 0) {
                lvi = PlotList.SelectedItems[0] as ListViewItem;
                PlotList.SelectedItems.Clear();
            }
            // For each item, raising Selected lets the handlers attached to it switch the visible
            // chart, and UpdateLayout applies that change before saving. Each visible chart gets
            // its Tag as the name argument. An item that is not a ListViewItem raises nothing, so
            // the charts already visible are saved again.
            foreach (var listViewItem in PlotList.Items.Cast<object>().Select(item => item as ListViewItem)) {
                if (listViewItem != null) {
                    listViewItem.RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent) { Source = listViewItem });
                }
                UpdateLayout();
                foreach (var frameworkElement in mainGrid.Children.OfType<FrameworkElement>().Where(fr => fr.Visibility == System.Windows.Visibility.Visible)) {
                    var ctrl = frameworkElement as SpectrumC1ChartControl;
                    if (ctrl != null) {
                        ctrl.SavePlot(plotsFolder, frameworkElement.Tag.ToString());
                    }
                }
                if (listViewItem != null) {
                    listViewItem.RaiseEvent(new RoutedEventArgs(Selector.UnselectedEvent) { Source = listViewItem });
                }
            }
            // Re-raises Selected on the remembered item to restore its view; the selection cleared
            // above is not put back.
            if (lvi != null) {
                lvi.RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent) { Source = lvi });
            }
            UpdateLayout();
        }

        /// <summary>
        /// A chart that throws ends the loop silently, leaving later charts unfiltered.
        /// </summary>
        public void ApplyFilter(SpectrumMode mode, int resolution) {
            try {
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl }
                                          into sccc where sccc.chart != null select sccc.chart)) {
                    spectrumC1ChartControl.ApplyFilter(mode, resolution);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// As in ApplyFilter, a throwing chart stops the loop silently, so later charts keep their
        /// filters.
        /// </summary>
        public void ClearFilters() {
            try {
                foreach (var spectrumC1ChartControl in (from frEl in mainGrid.Children.OfType<FrameworkElement>()
                                                        select new { frEl, chart = frEl as SpectrumC1ChartControl }
                                          into sccc where sccc.chart != null select sccc.chart)) {
                    spectrumC1ChartControl.ClearFilters();
                }
            }
            catch (Exception) { }
        }
    }
}
