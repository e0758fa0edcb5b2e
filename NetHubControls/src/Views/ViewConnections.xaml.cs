/*
 * Hosts the connection settings page: a SettingGrid built from a connection control factory and a
 * ConnectionWpfWrapper over the client fills SettingsList, and this view hands adding, refreshing
 * and the settings name on to it. A refresh reloads the grid on a pool thread, then back on the UI
 * thread refreshes ports and gives every ConnectionWpfWrapper row the receiver matched to its
 * connection uuid. A receiver is looked up first in _receivers, then in _receiversParent, then
 * among the client's receivers whose last connections include that uuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NetHubControls.Controls;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;
using NetClient.ServiceTypesWpfWrapper;
using BraleTra.ServiceTypes;
using NetClient;
using System.Threading;
using Log = NetControlLibrary.Log;

namespace NetHubControls.Views
{
    public partial class ViewConnections : UserControl, ISettingsList
    {
		private readonly Dictionary<UUID, ClientDataReceiver> _receivers = new Dictionary<UUID, ClientDataReceiver>();
		private readonly Dictionary<UUID, ClientDataReceiver> _receiversParent = new Dictionary<UUID, ClientDataReceiver>();
        private readonly NavigateParams _nav;
        private readonly SettingGrid _settingGrid;

        public ViewConnections(NavigateParams nav)
        {
            // Any failure here is only logged, so construction never throws; _settingGrid and _nav
            // may then remain null.
            try
            {
                InitializeComponent();
				_settingGrid = new SettingGrid(new ConnectionSettingsControlFactory(),
					new ConnectionWpfWrapper(nav.Client), nav.Client, SettingsList);
				SettingsList.SetStrategy(_settingGrid);
				buttons.Content =  new SettingsButtons(this);
                _nav = nav;
				statusBar.DataContext = _nav.Client.Data;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }
		
		public void AddSettings()
		{
            _settingGrid.AddSettings();
		}

		public void RefreshSettingsList()
		{
            // The grid reload runs off the UI thread, and Dispatcher.Invoke holds that worker
            // until the port and receiver updates on the UI thread are done.
            ThreadPool.QueueUserWorkItem(context =>
            {
                _settingGrid.RefreshSettingsList();
                Dispatcher.Invoke(() =>
                {
                    UpdatePorts();
                    foreach (var setting in _settingGrid.SettingList)
                    {
                        if ((setting.Settings is ConnectionWpfWrapper))
                        {
                            var wrapper = setting.Settings as ConnectionWpfWrapper;
                            // Lookup order, for example: a uuid present in _receivers takes that
                            // receiver; otherwise _receiversParent; otherwise the first client
                            // receiver listing the uuid in LastConnections; with no match the
                            // wrapper's Receiver is set to null.
                            var receiver = FindReceiver(wrapper.Connection.uuid) ?? FindLastReceiver(wrapper.Connection.uuid);
                            wrapper.Receiver = receiver;
                        }
                    }
                });
            });
		}

        private ClientDataReceiver FindReceiver(UUID connectionUuid)
        {
            // Dictionary keys are unique, so at most one key matches and the loop returns on it.
            foreach (var key in _receivers.Keys.Where(conn => conn == connectionUuid))
                    return _receivers[key];
            return _receiversParent.Keys.Where(conn => conn == connectionUuid).Select(conn => _receiversParent[conn])
                .FirstOrDefault();
        }

        private ClientDataReceiver FindLastReceiver(UUID connectionUuid)
        {
            if (_nav.Client == null)
                return null;
            // Receivers with null LastConnections are skipped; the first match in the client's
            // Receivers order wins.
            return _nav.Client.Data.Receivers.FirstOrDefault(receiver => receiver.LastConnections != null &&
                receiver.LastConnections.Any(lastConn => lastConn == connectionUuid));
        }

		public string SettingsName
		{
			get { return _settingGrid.SettingsName; }
		}
		
		public void RemoveSelectedFromList()
		{
		}
		
		public void Unselect(SetupControl setupControl)
		{

		}
		
		private void RefreshPorts(object sender, RoutedEventArgs e)
		{
			UpdatePorts();
		}

		public void UpdatePorts()
		{
		    // Fetches ports through the client before each connection wrapper refreshes its own
		    // ports.
		    ConnectionWpfWrapper.GetPorts(_nav.Client);
			ConnectionsUpdatePorts();
		}

		private void ConnectionsUpdatePorts()
		{
			foreach (var conn in _settingGrid.SettingList.Where(gridItem => gridItem.Settings is ConnectionWpfWrapper).
				Select(gridItem => gridItem.Settings as ConnectionWpfWrapper)) 
			{
				conn.UpdatePorts();
			}
		}
		
		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			// RefreshSettingsList returns as soon as the work is queued, so the indicator is
			// switched off before the reload finishes.
			progress.IsProgress = true;
			RefreshSettingsList();
			progress.IsProgress = false;
		}
    }
}
