/*
 * Code-behind for a receiver list. The constructor wraps the client's receiver collection in a
 * sorted view for the list and gives the navigator's own view matching sort keys, so both show
 * connected receivers first, then by name. Clicking a name asks the navigator to select that
 * receiver by its Uuid. Deleting a receiver first asks for confirmation, then calls the server on
 * a thread-pool thread. The receiver is removed from the local collection, on the UI thread, only
 * after that call returns without throwing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Globalization;
using Ionic.Zip;
using Microsoft.Win32;
using AuxControls;
using NetClient;
using NetFwBase;
using LocalResources;

namespace NetControlLibrary.Views {
    /// <summary>
    ///     GUI to browse receivers.
    /// </summary>
    public partial class ViewReceivers {
        private readonly NavigateReceivers _navigateReceivers;
        private readonly Client _client;

        public ViewReceivers(Client client, NavigateReceivers navigateReceivers) {
            this.InitializeComponent();
            _navigateReceivers = navigateReceivers;
            _client = client;
            var view = new System.Windows.Data.ListCollectionView(client.Data.Receivers);
            view.SortDescriptions.Clear();
            // Sorting a boolean in descending order puts true (connected) before false. Name
            // ascending then orders receivers within each group.
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription("StatusInfo.Connected", System.ComponentModel.ListSortDirection.Descending));
            view.SortDescriptions.Add(new System.ComponentModel.SortDescription("StaticInfo.Name", System.ComponentModel.ListSortDirection.Ascending));
            listView.DataContext = view;

            // The navigator's items wrap receivers, so the same two keys need the extra Context
            // prefix.
            navigateReceivers.View.SortDescriptions.Clear();
            navigateReceivers.View.SortDescriptions.Add(new System.ComponentModel.SortDescription("Context.StatusInfo.Connected", System.ComponentModel.ListSortDirection.Descending));
            navigateReceivers.View.SortDescriptions.Add(new System.ComponentModel.SortDescription("Context.StaticInfo.Name", System.ComponentModel.ListSortDirection.Ascending));
        }


        private void NameClick(object sender, RoutedEventArgs e) {
            var hyp = (Hyperlink)sender;
            if (hyp == null)
                return;
            // The direct cast expects Tag to hold the row's ClientDataReceiver; any other non-null
            // type throws InvalidCastException.
            var receiver = (ClientDataReceiver)hyp.Tag;
            _navigateReceivers.SelectReceiver(receiver.Uuid);
        }


        private void DeleteClick(object sender, RoutedEventArgs e) {
            var button = sender as Button;
            if (button == null)
                return;
            var receiver = button.DataContext as ClientDataReceiver;
            if (receiver == null)
                return;
            if(UIUtilities.ShowConfirmationMessageBox(string.Format(CultureInfo.CurrentUICulture, LocalResources.Properties.Resources.ReceiverDeleteConfirmation, receiver.StaticInfo.Name))==MessageBoxResult.No)
                return;
            // The remote delete runs off the UI thread so the window stays responsive while it
            // waits.
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
                {
                    try {
                        _client.WcfClient.RcParamsDelete(receiver.Uuid);
                        // The bound collection is changed only through the Dispatcher because the
                        // list view observes it on the UI thread. If RcParamsDelete throws, this
                        // line is skipped and the receiver stays listed.
                        Dispatcher.Invoke(() => _client.Data.Receivers.Remove(receiver));
                    }
                    catch (Exception ex) {
                        // Failures from either the remote call or the removal end up here, and the
                        // user sees the exception message.
                        UIUtilities.ShowErrorMessageBox(ex.Message);
                    }
                });
        }

    }
}
