/*
 * Asks a receiver for an NTRIP source table for one client, chosen by a single character, and
 * shows it both as raw text and as a grid of STR rows. Loading and the refresh button run
 * GetSourceTable on a thread-pool thread, so every control update is posted back through
 * Dispatcher.BeginInvoke. While the request is pending, the window is disabled and a progress
 * indicator is shown. An error reply or an exception closes the window. Select stores the chosen
 * mount point, and both closing buttons copy the grid rows into MountPoints before setting
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Interaction logic for NtripSourceTableDlg.xaml
    /// </summary>
    public partial class NtripSourceTableDlg : Window
    {

        /// <summary>
        /// Second field of the selected grid row, or empty when no row was selected.
        /// </summary>
        public String MountPoint { get; set; }
        public List<List<String>> MountPoints { get; set; }

        private readonly NavigateParams _nav;
        /// <summary>
        /// Inserted into the receiver command path, so it decides which client's table is
        /// requested.
        /// </summary>
        private readonly char _client;
        public NtripSourceTableDlg(NavigateParams nav, char client)
        {
            _nav = nav;
            _client = client;
            InitializeComponent();
            MountPoints = new List<List<string>>();
        }

        private void OkClose()
        {
            // Before any table has loaded, ItemsSource is null and MountPoints stays empty.
            MountPoints = (List<List<string>>) grid.ItemsSource ?? MountPoints;
           
            DialogResult = true;
        }        

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            OkClose();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            GetSourceTableAsync();
        }

        private void GetSourceTable()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                reportProgress.Visibility = Visibility.Visible;
                IsEnabled = false;
            }));
            var queryPack = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                {
                    new ClientPackElement
                    {
                        Control = "Source table",
                        inputValue = "print,/par/net/tcpcl/" + _client + "/ntrip/table", 
                        userComment = "Source table",
                        isList = true
                    }
                },
                Timeout = 80000
            };
            // This runs on the worker thread, so waiting for the reply does not hold up the
            // window.
            var res = _nav.Client.ReceiverSendPack(_nav.ReceiverInfo.Uuid, queryPack);
            
            // The reply is used only if it holds exactly one element and that element has no error
            // code.
            if (res.Elements.Count != 1 || res.Elements[0].ErrCode != PackElementErrCode.none)
            {
                AuxControls.UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.SourceTableString);
                Dispatcher.BeginInvoke(new Action(Close));
                return;
            }
            Dispatcher.BeginInvoke(new Action(() =>
            {
                IsEnabled = true;
                reportProgress.Visibility = Visibility.Collapsed;
                NtripSourceTable.Text = string.Empty;
            }));
            ParseSourceTable(res.Elements[0].OutValue);
        }

        private void ButtonSelect(object sender, RoutedEventArgs e)
        {
            // Only the first selected row is used; anything that is not a list of strings counts
            // as no selection.
            var row = grid.SelectedItems.Count > 0 ? grid.SelectedItems[0] as List<string> : null;
            MountPoint = row != null ? row[1] : string.Empty;

            OkClose();     
        }

        /// <summary>
        /// Обрезает строку Source Table и заполняет тасблицу
        /// </summary>
        /// <param name="sourceTable"></param>
        private void ParseSourceTable(string sourceTable)
        {
            sourceTable = sourceTable.Replace("\r\n\r\n", "\r\n");
            sourceTable = sourceTable.Replace("\n\n", "\n");
            var sourceTableSplitted = sourceTable.Split(new [] { "\r\n", "\n" }, StringSplitOptions.None);
            // Each line is split on ';' with empty fields dropped, so indexes count only non-empty
            // fields. A line becomes a grid row when its first field is "STR" and it has at least
            // one more, so "STR;MNT1;City" becomes ["STR","MNT1","City"] and selecting it gives
            // MountPoint "MNT1".
            var mountPoints = sourceTableSplitted
                .Select(s => s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(mp => mp.Length > 1 && mp[0].Trim() == "STR")
                .Select(mp => mp.ToList())
                .ToList();
            Dispatcher.BeginInvoke(new Action(() => grid.ItemsSource = mountPoints));

            // The text box gets the trimmed lines up to the first blank one. Each line is posted
            // separately, and at one priority the dispatcher runs them in order.
            foreach (var s in sourceTableSplitted.TakeWhile(s => !string.IsNullOrEmpty(s.Trim())))
            {
                var s1 = s;
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    NtripSourceTable.Text += s1.Trim();
                    NtripSourceTable.Text += Environment.NewLine;
                }));                
            }
        }

        private void ButtonRefresh(object sender, RoutedEventArgs e)
        {
            GetSourceTableAsync();
        }
        
        private void GetSourceTableAsync()
        {
            // Any exception thrown while fetching or parsing is logged and closes the window
            // instead of escaping the thread-pool thread.
            ThreadPool.QueueUserWorkItem(delegate {
                try
                {
                    GetSourceTable();
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    Dispatcher.BeginInvoke(new Action(Close));
                }
            });
        }
    }
}
