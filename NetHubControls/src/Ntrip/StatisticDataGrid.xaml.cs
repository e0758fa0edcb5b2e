/*
 * Shows per-account NTRIP client statistics in a C1 data grid and, when a row's details open,
 * fills a nested detail grid with that account's client sessions. A NetClient.Client handed in
 * through Init serves every server call (summary statistics, per-day client lists and table
 * clearing), so Init must run before any of them. Server calls may run off the UI thread, and
 * results and progress-indicator changes are marshalled back through Dispatcher.Invoke. The
 * caller-set Period bounds the detail loading, and the grid's contents can be saved as an Excel
 * file.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using C1.WPF.DataGrid;
using C1.WPF.DataGrid.Excel;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using AuxControls;
using NetHubControls.Controls;

namespace NetHubControls.Ntrip
{
    public partial class StatisticDataGrid : UserControl, IStatisticGrid
    {
        /// <summary>
        /// Set by Init and null until then, so ClearAll, GetStatistics and detail loading all need
        /// Init first.
        /// </summary>
        private NetClient.Client _client;

        public StatisticDataGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name of the server-side table this grid reports on; ClearAll passes the same string.
        /// </summary>
        public string TableName
        {
            get { return "NtripClients"; }
        }

        public string AllDeleteConfirmation
        {
            get { return LocalResources.Properties.Resources.NtripStatClearConfirm; }
        }

        /// <summary>
        /// Range chosen by the caller; opening row details copies its bounds into the detail grid,
        /// and day-by-day loading stops once Start passes its Finish.
        /// </summary>
        public TimePeriod Period { get; set; }

        public C1DataGrid Grid
        {
            get { return gridStatistics; }
        }

        /// <summary>
        /// Asks the server to empty the NtripClients table; the grid's current items are not
        /// refreshed here.
        /// </summary>
        public void ClearAll()
        {
            _client.WcfClient.ClearTable("NtripClients");
        }

        public void Init(NetClient.Client client)
        {
            _client = client;
        }

        /// <summary>
        /// The server call runs on the calling thread, and only the ItemsSource assignment goes to
        /// the UI thread, since WPF controls may only be touched there.
        /// </summary>
        public void GetStatistics(TimePeriod period)
        {
            NtripAccountStatistic[] ntripStatistics = _client.WcfClient.NtripClientStatistic(period);
            Dispatcher.Invoke(new Action(() => { gridStatistics.ItemsSource = ntripStatistics; }));
        }

        /// <summary>
        /// Invoke blocks until the UI thread applies the flag, so this can be called from a worker
        /// thread.
        /// </summary>
        public void StartProgress()
        {
            Dispatcher.Invoke(new Action(() => reportProgress.IsProgress = true));
        }

        public void StopProgress()
        {
            Dispatcher.Invoke(new Action(() => reportProgress.IsProgress = false));
        }

        /// <summary>
        /// Runs when a row's details presenter loads, and acts only for a visible details area
        /// holding a ClientDetailDataGrid on an NtripAccountStatistic row.
        /// </summary>
        private void GridCategoriesLoadedRowDetailsPresenter(object sender, C1.WPF.DataGrid.DataGridRowDetailsEventArgs e)
        {
            Console.WriteLine("GridCategoriesLoadedRowDetailsPresenter " + DateTime.UtcNow);

            var statistic = e.Row.DataItem as NtripAccountStatistic;
            if (statistic == null) return;
            if (e.Row.DetailsVisibility != System.Windows.Visibility.Visible) return;
            var detailGrid = ((ContentControl)e.Row.DetailsPresenter).Content as ClientDetailDataGrid;
            if (detailGrid == null) return;
            // The detail grid keeps a reference to its owning row in Tag.
            detailGrid.Tag = e.Row;
            // Without a Period the detail grid keeps its existing Start and Finish.
            if (Period != null)
            {
                detailGrid.Start = Period.Start;
                detailGrid.Finish = Period.Finish;
            }
            detailGrid.Login = statistic.Login;
            GetStatisticPartly(detailGrid);
        }

        private void GetStatisticPartly(ClientDetailDataGrid detailGrid)
        {
            // Loads one day per work item. Each step asks for the day from Start on, advances
            // Start by one day on the UI thread, and queues the next step until Start passes
            // Period.Finish. The chain stops after the first failure because the next step is only
            // queued on success.
            ThreadPool.QueueUserWorkItem(c =>
            {
                var clients = new NtripClient[] { };
                try
                {
                    Dispatcher.Invoke(new Action(() => reportProgress.IsProgress = true));
                    Console.WriteLine("Get Details " + detailGrid.Start + DateTime.UtcNow);
                    // Requests a 24-hour window from the current Start; for example, Start at
                    // midnight on the 1st fetches up to midnight on the 2nd.
                    clients = _client.WcfClient.GetNtripClients(detailGrid.Login,
                        new TimePeriod { Start = detailGrid.Start, Finish = detailGrid.Start + TimeSpan.FromDays(1) });
                    Console.WriteLine("Get Details finished " + clients.Length + " " + DateTime.UtcNow);

                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Adds only clients whose Uuid is not already in Items, so a client
                        // returned for more than one day, or by a repeated load of the same row,
                        // is listed once.
                        foreach (var newItem in clients.Where(client => !detailGrid.Items.Any(item => item.Uuid == client.Uuid)))
                        {
                            detailGrid.Items.Add(newItem);
                        }
                        
                        Console.WriteLine("Details inserted 1 " + detailGrid.Items.Count + " " + DateTime.UtcNow);
                        detailGrid.Start += TimeSpan.FromDays(1);
                        // The check is inclusive: with Start on the 1st and Period.Finish on the
                        // 3rd, steps load the 1st, 2nd and 3rd, then Start reaches the 4th and the
                        // chain ends.
                        if (detailGrid.Start <= Period.Finish) GetStatisticPartly(detailGrid);
                    }));
                }
                catch (Exception ex)
                {
                    // Only the exception message reaches the user, through a message box shown on
                    // the UI thread.
                    Dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
                }
                finally
                {
                    // Clears the indicator after every step, even though the next queued step sets
                    // it again.
                    Dispatcher.Invoke(new Action(() => reportProgress.IsProgress = false));
                }
            });

        }

        public void ExcelExport(TimePeriod period)
        {
            // Without a period both dates stay at DateTime's default; the name takes the form
            // Statistic_start_finish.xlsx with yyyy-MM-dd dates in the current culture.
            DateTime start = default(DateTime);
            var finish = default(DateTime);
            if (period != null)
            {
                start = period.Start;
                finish = period.Finish;
            }

            var fileName = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}.xlsx", "Statistic", start, finish);

            var fullFileName = UIUtilities.GetSaveFilePath(fileName,
                LocalResources.Properties.Resources.ExcelHeaderString,
                Environment.SpecialFolder.Personal.ToString(), "Excel file|*.xlsx");
            // A null or empty path ends the export without saving.
            if (string.IsNullOrEmpty(fullFileName)) return;
            // Saves the grid's contents as an OpenXml workbook.
            gridStatistics.Save(fullFileName, FileFormat.OpenXml);
        }

        /// <summary>
        /// Renames and aligns the Login, ConnectionCount and TimeMin columns, cancels TimeCount,
        /// and leaves any other generated column as it is.
        /// </summary>
        private void GridAutoGeneratingColumn(object sender, C1.WPF.DataGrid.DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.Property.Name == "Login")
            {
                e.Column.Header = LocalResources.Properties.Resources.AccountString;
                e.Column.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            if (e.Property.Name == "ConnectionCount")
            {
                e.Column.Header = LocalResources.Properties.Resources.ConnectionsCountString;
                e.Column.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            }
            if (e.Property.Name == "TimeCount") e.Cancel = true;
            if (e.Property.Name != "TimeMin") return;
            e.Column.Header = LocalResources.Properties.Resources.TotalConnectionTimeString;
            e.Column.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        }

        private void GridAutoGeneratedColumns(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Notifying item holding an id and a name; each setter stores the value first and then
        /// raises PropertyChanged with that property's name, if anyone subscribed.
        /// </summary>
        public class Subcategory : INotifyPropertyChanged
        {
            private int _productSubcategoryID;

            public int ProductSubcategoryID
            {
                get { return _productSubcategoryID; }
                set
                {
                    _productSubcategoryID = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("ProductSubcategoryID"));
                }
            }

            private string _name;

            public string Name
            {
                get { return _name; }
                set
                {
                    _name = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// Only logs the change; detail loading is started by the details-presenter handler
        /// instead.
        /// </summary>
        private void gridStatistics_RowDetailsVisibilityChanged(object sender, C1.WPF.DataGrid.DataGridRowEventArgs e)
        {
            Console.WriteLine("gridStatistics_RowDetailsVisibilityChanged");
        }
    }
}
