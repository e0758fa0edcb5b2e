using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using NetClient;
using NetControlLibrary;
using NetHubControls.Spectrums;

namespace NetHubControls.Views
{
	/// <summary>
	/// The hub's automatic spectrum tests: started, each connected receiver runs a spectrum test
	/// at once and again at every interval, until the count is reached (a count of 0 has no end)
	/// or Stop cancels them. Each receiver's spectrum screen follows its test, and the test is
	/// saved where that screen keeps its spectrums.
	/// </summary>
	public partial class ViewTests : UserControl
	{
		private readonly NavigateParams _nav;
		private readonly SpectrumTestSettings _settings = new SpectrumTestSettings();
		private readonly DispatcherTimer _timer = new DispatcherTimer();
		private int _runs;

		public ViewTests(NavigateParams nav)
		{
			InitializeComponent();
			// The navigation parameters are kept for the lifetime of the view.
			_nav = nav;
			tests.DataContext = new[] { _settings };
			_timer.Tick += (s, e) => RunTests();
		}

		private void StartClick(object sender, RoutedEventArgs e)
		{
			_runs = 0;
			_timer.Interval = TimeSpan.FromMinutes(_settings.Interval.Value);
			start.IsEnabled = false;
			stop.IsEnabled = true;
			_timer.Start();
			RunTests();
		}

		private void StopClick(object sender, RoutedEventArgs e)
		{
			Finish();
			foreach (var receiver in _nav.Client.Data.Receivers.Where(r => r.CurrentSpectrumTest != null && r.CurrentSpectrumTest.IsAuto && r.CurrentSpectrumTest.IsStarted))
				receiver.StopSpectrumTest();
		}

		private void Finish()
		{
			_timer.Stop();
			start.IsEnabled = true;
			stop.IsEnabled = false;
		}

		/// <summary>
		/// A receiver whose test still runs is left to it.
		/// </summary>
		private void RunTests()
		{
			foreach (var receiver in _nav.Client.Data.Receivers.Where(r => r.StatusInfo.Connected && (r.CurrentSpectrumTest == null || !r.CurrentSpectrumTest.IsStarted)).ToList())
			{
				try
				{
					receiver.StartSpectrumTest(_nav.Client.WcfClient, Dispatcher, SpectrumFolder(receiver), true);
				}
				catch (Exception ex)
				{
					NetControlLibrary.Log.Write(ex);
				}
			}
			_runs++;
			status.Text = _settings.IsUnlimited
				? _runs.ToString(CultureInfo.CurrentCulture)
				: string.Format(CultureInfo.CurrentCulture, "{0} / {1}", _runs, _settings.TestCount);
			if (!_settings.IsUnlimited && _runs >= _settings.TestCount)
				Finish();
		}

		/// <summary>
		/// Where the receiver's spectrum screen keeps its spectrums: the hub's spectrum folder
		/// when it has one, by receiver name or id as the hub separates them, else the program's.
		/// </summary>
		private string SpectrumFolder(ClientDataReceiver receiver)
		{
			var hub = _nav.Client.HubParams == null ? null : _nav.Client.HubParams.HubSettings;
			if (hub == null || string.IsNullOrEmpty(hub.DefaultSpectrumPath))
				return Path.Combine(Path.Combine(Config.AppDataPath, "Spectrums"), receiver.StaticInfo.RcSettings.ID);
			return Path.Combine(hub.DefaultSpectrumPath,
				hub.SeparateBySpectrum == "%RECEIVER_NAME%" ? receiver.StaticInfo.Name : receiver.StaticInfo.RcSettings.ID);
		}
	}
}
