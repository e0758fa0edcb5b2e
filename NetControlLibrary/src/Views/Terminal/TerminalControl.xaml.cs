using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.Terminal
{
	/// <summary>
	/// A terminal on one channel that ViewTerminal opened: the channel's driver hands it the bytes
	/// it reads (OnData) and takes what is typed (Send). Bytes pass as Latin-1 characters, one for
	/// one. With Config.TerminalIsEscapeSeq the typed text may hold escape sequences (\r, \n, \t,
	/// \xHH, ...); with Config.TerminalIsEndline each sent line ends with "\r\n".
	/// </summary>
	public partial class TerminalControl : UserControl, IChannelProtocol
	{
		private static readonly Encoding Latin1 = Encoding.GetEncoding (28591);

		private readonly NavigateTerminal _nav;
		private IChannelProtocolCallback _callback;

		public TerminalControl (NavigateTerminal nav)
		{
			_nav = nav;
			InitializeComponent ();
		}

		/// <summary>
		/// The connection's name (or its channel type when it has none): the title of its node.
		/// </summary>
		public string Info { get; private set; }

		public void SetCallback (IChannelProtocolCallback callback)
		{
			_callback = callback;
		}

		/// <summary>
		/// A terminal looks for no device: the channel is ready once it is open.
		/// </summary>
		public bool Scan ()
		{
			return true;
		}

		public void setInfo (UUID uuid, UUID connectionUuid, CurrTermType termType, string info)
		{
			Info = string.IsNullOrEmpty (info) ? termType.ToString () : info;
		}

		/// <summary>
		/// Called on the driver's reading thread.
		/// </summary>
		public void OnData (byte[] buffer)
		{
			string text = Latin1.GetString (buffer);
			Dispatcher.BeginInvoke (new Action (() => {
				Output.AppendText (text);
				Output.ScrollToEnd ();
			}));
		}

		/// <summary>
		/// The channel closed (from either end): the terminal leaves the navigation.
		/// </summary>
		public void OnClose ()
		{
			Dispatcher.BeginInvoke (new Action (() => _nav.RemoveControl (this)));
		}

		private void Send ()
		{
			string text = Input.Text;
			try {
				if (Config.Instance.TerminalIsEscapeSeq) {
					text = Regex.Unescape (text);
				}
				if (Config.Instance.TerminalIsEndline) {
					text += "\r\n";
				}
				_callback.Send (Latin1.GetBytes (text));
				Input.Clear ();
				Status.Text = string.Empty;
			}
			catch (Exception ex) {
				Status.Text = ex.Message;
			}
		}

		private void SendClick (object sender, RoutedEventArgs e)
		{
			Send ();
		}

		private void InputKeyDown (object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Enter) {
				return;
			}
			Send ();
			e.Handled = true;
		}

		private void CloseClick (object sender, RoutedEventArgs e)
		{
			_callback.Close ();
			_nav.RemoveControl (this);
		}
	}
}
