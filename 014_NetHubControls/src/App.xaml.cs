using System;
using System.IO;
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
				PrepareResources(asm);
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

		/// <summary>
		/// Unpacks the data files embedded in the program into the hub's resources folder,
		/// replacing the copies of an earlier start.
		/// </summary>
		private static void PrepareResources(Assembly asm)
		{
			var folder = BraleTra.Config.ResourcesDirectoryName;
			Directory.CreateDirectory(folder);
			foreach (var file in new[] { "FwBase.xml", "Options.xml", "ParamsMarkup.xml", "ReceiverConfig.tcl" })
			{
				using (var stream = asm.GetManifestResourceStream("NetHubControls.Resources." + file))
				{
					if (stream == null)
						throw new FileNotFoundException(file);
					using (var copy = File.Create(Path.Combine(folder, file)))
						stream.CopyTo(copy);
				}
			}
		}
	}
}
