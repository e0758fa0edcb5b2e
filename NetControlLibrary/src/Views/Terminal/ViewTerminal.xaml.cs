/*
 * Code-behind for a terminal connection screen. The constructor sets up the connection editor as a
 * stand-alone terminal, binds it to a fresh TCP stream connection set and loads the available
 * ports. Connect takes the edited settings and, on a pool thread, builds a TerminalControl, opens
 * a TCP, serial or USB driver that feeds it, and on success hands the terminal to the navigator;
 * Status shows progress and errors.
 */
using System;
using System.Windows;
using System.Threading;
using System.Windows.Controls;
using BraleTra.ServiceTypes;
using BraleTra.Core.Channels;

namespace NetControlLibrary.Views.Terminal
{
	public partial class ViewTerminal: UserControl
	{
		private readonly NavigateTerminal _nav;
		private readonly NetClient.ServiceTypesWpfWrapper.ConnectionWpfWrapper _connectionWrapper;

		public ViewTerminal (NavigateTerminal nav)
		{
			_nav = nav;
			InitializeComponent ();
			ConnectionControl.InitAsStandAlone ();
			ConnectionControl.InitAsTerminal ();
			var set = new ConnectionSet {
				uuid = UUID.Random(),
				Enabled = true,
				Properties = ConnectionSet.GetTcpDictionary (),
				ChannelType = ConnectionChannelType.TCP,
				ProtocolType = ConnectionProtocolType.Stream,
			};
			_connectionWrapper = new NetClient.ServiceTypesWpfWrapper.ConnectionWpfWrapper (set, null);
			ConnectionControl.DataContext = _connectionWrapper;
			UpdatePorts ();
		}

		private void UpdatePorts ()
		{
			var parameters = Channeler.Instance.UpdateAvailablePorts ();
			// The port list is fetched from the channeler and passed to the wrapper's static
			// GetPorts before the instance refreshes its own list.
			NetClient.ServiceTypesWpfWrapper.ConnectionWpfWrapper.GetPorts (parameters);
			_connectionWrapper.UpdatePorts ();
		}

		private void ConnectButtonClick (object sender, RoutedEventArgs e)
		{
			var settings = _connectionWrapper.GetSettingsFromWrapper () as ConnectionSet;
			if (settings == null) {
				return;
			}
			settings.uuid = new UUID();
			// Connecting runs on a pool thread so the UI stays responsive; every UI change inside
			// goes through the Dispatcher.
			ThreadPool.QueueUserWorkItem (_=> connect(settings));
		}

		private void RefreshButtonClick (object sender, RoutedEventArgs e)
		{
			UpdatePorts ();
		}

		private void connect (ConnectionSet set)
		{
			DispachedStatus ("Please, wait...");
			// The channel comes from the editor, but the protocol is forced to Terminal whatever
			// was chosen.
			set.ProtocolType = ConnectionProtocolType.Terminal;
			TerminalControl terminal = null;
			// The control is built on the UI thread, where WPF controls must live; Invoke blocks
			// until it exists.
			Dispatcher.Invoke(new Action (() => {terminal = new TerminalControl(_nav);}));
			try {
				switch (set.ChannelType) {
					case ConnectionChannelType.TCP:
						var tcp = new DriverTcp (set);
						tcp.SetHandler(terminal);
						tcp.DriverScanActivate ();
						break;
					case ConnectionChannelType.Serial:
						var sp = new DriverSer (set);
						sp.SetHandler(terminal);
						sp.DriverScanActivate ();
						break;
					case ConnectionChannelType.USB:
						var usb = new DriverUsbIo (set);
						usb.SetHandler(terminal);
						usb.DriverScanActivate ();
						break;
					// Other channel types only show a status message, and the created terminal is
					// never added.
					default:
						DispachedStatus ("Unsupported connection type");
						return;
				}
			}
			catch (Exception ex) {
				DispachedStatus (ex.Message);
				return;
			}
			Dispatcher.Invoke (new Action (() => {_nav.AddControl (terminal);}));
			DispachedStatus ("");
		}

		private void DispachedStatus (string s)
		{
			Dispatcher.Invoke (new Action (() => {
				Status.Text = s;
			}));
		}
	}
}
