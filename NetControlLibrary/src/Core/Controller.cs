/*
 * Sets up the application's main view: Create clears the previous log file and stores the
 * dispatcher, navigation panel and content host, and CreateAsNetView then runs InitNetView.
 * InitNetView builds a pipe-point Client, logs in, connects the navigation panel to it and fills
 * the connection type list. Create must run before Init or InitPanel, because they use the stored
 * panel, and Client must be assigned before Init logs in. AvailableConnectionsTypes is static and
 * shared, so whichever Fill method ran last decides the list.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using NetClient;
using NetControlLibrary.Views;

namespace NetControlLibrary.Core
{
	/// <summary>
	/// Класс отвечающий за создание структуры и настройку всех параметров для старта программы
	/// </summary>
	public class Controller
	{
		/// <summary>
		/// Connection channel types offered to the user; each Fill method replaces the whole list.
		/// </summary>
		public static List<BraleTra.ServiceTypes.ConnectionChannelType> AvailableConnectionsTypes { get; set; }

		protected Client Client;

		public static bool IsNetView { get; protected set; }
		public static bool IsLocalGui { get; protected set; }

		private NetControlLibrary.Views.INavigatePanel _navigatePanel;
		private UserControl _control;
		public Dispatcher Dispatcher;

		public void Create(Dispatcher dispatcher, NetControlLibrary.Views.INavigatePanel navigatePanel, UserControl control)
		{
			// Each Create starts a fresh log by deleting the file left from the previous run.
			if (System.IO.File.Exists(Log.LogFileName))
				System.IO.File.Delete(Log.LogFileName);

			Dispatcher = dispatcher;
			_navigatePanel = navigatePanel;
			_control = control;
			IsLocalGui = true;
		}

        public void CreateAsNetView(Dispatcher dispatcher, NetControlLibrary.Views.NavigationPanel navigatePanel, UserControl control)
		{
            // The app name is set before Create, so anything Create touches already sees
            // "NetView".
            Config.AppName = "NetView";
            Create(dispatcher, navigatePanel, control);
			InitNetView();
		}

		public void InitNetView()
		{
			// Client needs the dispatcher stored by Create, so this only works after Create.
			Client = new Client(Dispatcher)
					{
						IsPipePoint = true
					};
			Init();
			FillAvailableTypes();
			// Set only after login, panel setup and type filling have returned without throwing.
			IsNetView = true;
		}

		public void Init()
		{
			Client.Login();
			InitPanel();
		}

		/// <summary>
		/// Same as Init() but logs in with explicit credentials; Client must already exist.
		/// </summary>
		public void Init(string endpoint, string login, string password)
		{
			Client.Login(endpoint, login, password);
			InitPanel();
		}
		public void InitPanel()
		{
			_navigatePanel.Init(Client);
			// The panel's selection changes drive which view is shown in _control.
			_navigatePanel.NavigationPanelSelectedItemChanged += NavigationPanelSelectedItemChanged;
		}

		public void NavigationPanelSelectedItemChanged(object sender, TreeViewSelectedItemChangedEventArgs e)
		{
			var item = e.NewValue as INavigateItem;

			// The current view is closed before it is replaced; if the new selection is not an
			// INavigateItem, the closed view stays as Content.
			if (_control.Content is IClosable)
				((IClosable)_control.Content).Close();

			if (item != null)
				_control.Content = item.Load();
		}

		public void Stop()
		{
			Client.Stop();
		}

		public void ShowTerminal()
		{
			_navigatePanel.ShowTerminal();
		}

		public void ShowMetrics()
		{
			_navigatePanel.ShowMetrics();
		}

		/// <summary>
		/// Remote list: like FillAvailableTypes but without Serial.
		/// </summary>
		public static void FillRemoteAvailableTypes()
		{
			AvailableConnectionsTypes = new List<BraleTra.ServiceTypes.ConnectionChannelType>
		                           {
		                               BraleTra.ServiceTypes.ConnectionChannelType.TCP,
		                               BraleTra.ServiceTypes.ConnectionChannelType.UDP,
		                               BraleTra.ServiceTypes.ConnectionChannelType.TCPCL
		                           };
		}

		public void FillAvailableTypes()
		{
			AvailableConnectionsTypes = new List<BraleTra.ServiceTypes.ConnectionChannelType>
		                           {
		                               BraleTra.ServiceTypes.ConnectionChannelType.Serial,
		                               BraleTra.ServiceTypes.ConnectionChannelType.TCP,
		                               BraleTra.ServiceTypes.ConnectionChannelType.UDP,
		                               BraleTra.ServiceTypes.ConnectionChannelType.TCPCL
		                           };
		}

		/// <summary>
		/// Terminal list: like FillAvailableTypes but without TCPCL.
		/// </summary>
		public void FillTerminalAvailableTypes()
		{
			AvailableConnectionsTypes = new List<BraleTra.ServiceTypes.ConnectionChannelType>
		                           {
		                               BraleTra.ServiceTypes.ConnectionChannelType.Serial,
		                               BraleTra.ServiceTypes.ConnectionChannelType.TCP,
		                               BraleTra.ServiceTypes.ConnectionChannelType.UDP
		                           };
		}
	}
}
