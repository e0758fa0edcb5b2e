using System;
using System.Reflection;
using System.Windows;
using VelsaLix;

namespace NetHubControls
{
	/// <summary>
	/// Логика взаимодействия для App.xaml
	/// </summary>
	public partial class App : Application
	{
		private Host _host;

		/// <summary>
		/// Starts the hub in this process with its incoming services, puts the data files where the
		/// receiver screens read them and opens the main window. A failure is reported and ends the
		/// program; closing the main window ends it too, and the hub with it.
		/// </summary>
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			var asm = Assembly.GetExecutingAssembly();
			try
			{
				_host = new Host(asm.GetName());
				_host.InitAsNetHub();
				HubController.Instance.Host = _host;
				NetView.Resources.Copy.Prepare();
			}
			catch (Exception exception)
			{
				BraleTra.Log.Write(exception);
				MessageBox.Show(LocalResources.Properties.Resources.ExceptionOccured + " \r\n" + exception.Message);
				Shutdown();
				return;
			}

			Exit += (s, args) => _host.Close();
			new NetMonitor(asm).Show();
		}
	}
}
