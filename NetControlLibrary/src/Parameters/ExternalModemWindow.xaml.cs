/*
 * Dialog that pairs or unpairs an external modem on a chosen serial port with the given Bluetooth
 * port, through the client. Calls to the client run on thread-pool threads, and the results go
 * back to the UI thread through the Dispatcher. Errors from those calls are passed to the shared
 * receiver, which is also the data context, and are logged. The selected port is saved to Config
 * when the window closes and applied again by Init.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;

namespace NetControlLibrary.Parameters
{
	using LocalResources = LocalResources.Properties.Resources;

	/// <summary>
	/// Логика взаимодействия для ExternalModemWindow.xaml
	/// </summary>
	public partial class ExternalModemWindow
	{
		public ExternalModemWindow(Client client, ClientDataReceiver receiver, string bltPort)
		{
			InitializeComponent();
			_client = client;
			_receiver = receiver;
			_bltPort = bltPort;
			DataContext = _receiver;
		}

		public void Init()
		{
			RefreshPorts();
			portCb.SelectedItem = Config.Instance.LastModemPort;
		}

		private readonly ClientDataReceiver _receiver;
		private readonly Client _client;
		private readonly string _bltPort;

		public void RefreshPorts()
		{
			// The client call runs on a thread-pool thread, and the combo box is set through
			// Dispatcher.Invoke because controls may only be used on the UI thread.
			ThreadPool.QueueUserWorkItem(a =>
			                             	{
			                             		try
			                             		{
			                             			ConnectionWpfWrapper.GetPorts(_client);
			                             			Dispatcher.Invoke(new Action(() => portCb.ItemsSource = ConnectionWpfWrapper.SerialPorts));
			                             		}
			                             		catch (Exception ex)
			                             		{
													Dispatcher.BeginInvoke(new Action(() => _receiver.ModemSetError(ex.Message)));
													Log.Write(ex);
			                             		}
			                             	});
		}

		private void CancelClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void ParingClick(object sender, RoutedEventArgs e)
		{
			// Confirmation is asked only when the check does not find the Bluetooth port free, and
			// answering No cancels pairing.
			if (!CheckBltPort(_bltPort) && UIUtilities.ShowConfirmationMessageBox(LocalResources.BluetoothBussyString) == MessageBoxResult.No)
				return;
			Pair(true);
		}

		private void UnParingClick(object sender, RoutedEventArgs e)
		{
			Pair(false);
		}

		private void Pair(bool pairing)
		{
			// Old modem status is cleared before the selection check, so it disappears even when
			// no port is selected.
			_receiver.ModemClear();
			if (portCb.SelectedItem == null)
				return;
			// The port text is read here on the UI thread, because the worker thread cannot read
			// the combo box.
			var port = portCb.SelectedItem.ToString();
			ThreadPool.QueueUserWorkItem(a =>
			                             	{
			                             		try
			                             		{
			                             			_client.ModemPairing(port, _bltPort, _receiver.Uuid, pairing);
			                             		}
			                             		catch (Exception ex)
			                             		{
													Dispatcher.BeginInvoke(new Action(() => _receiver.ModemSetError(ex.Message))); 
													Log.Write(ex);
			                             		}
			                             	});
		}

		private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_receiver.ModemClear();
			if (portCb.SelectedItem != null)
				Config.Instance.LastModemPort = portCb.SelectedItem.ToString();
		}

		private void RefreshPortsClick(object sender, RoutedEventArgs e)
		{
			RefreshPorts();
		}

		private bool CheckBltPort(string bltPort)
		{
			// A single raw element asks the Bluetooth port for its current channel address, with
			// one attempt.
			var checkBltPack = new ClientDataPacket
			{
				PackId = UUID.Random(),
				Elements = new System.Collections.Generic.List<ClientPackElement>
				{
					new ClientPackElement
					{
						Service = PackElementService.raw,
						Control = bltPort,
						userComment = "blt/a",
						inputValue = "print,/par" + bltPort + "/chan/curaddr",
						Attempts = 1
					}
				}
			};

			try
			{
				if (_client != null)
				{
					var answ = _client.ReceiverSendPack(_receiver.Uuid, checkBltPack);
					// Gives true only when the first answer element equals "unknown" after spaces
					// and quotes are trimmed; an empty answer gives false.
					return (answ.Elements.Select(element => element.OutValue.Trim().Trim('\"') == "unknown").FirstOrDefault());
				}
				// A missing client, like any exception below, counts as busy, so ParingClick then
				// asks the user.
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
