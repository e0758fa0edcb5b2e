/*
 * General hub settings page: once a WCF client exists it fetches HubParams from the hub and makes
 * them the DataContext, and its controls edit the HubSettings inside. Save and the start/stop
 * buttons write HubSettings back through HubSettSet. Toolbar commands declared as resources are
 * bound in the constructor and routed by their resource key through Execute. Log and statistics
 * clearing ask for confirmation, then call the hub on a pool thread.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NetClient;
using BraleTra.ServiceTypes;
using NetControlLibrary;
using AuxControls;
using System.IO;
using System.ComponentModel;
using System;
using System.Linq;
using System.Threading;
using C1.WPF;
using System.Globalization;

namespace NetHubControls.Views
{
	public partial class ViewSettingsGeneral : UserControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public NavigateParams Nav;

		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Set only in the constructor, and no change notification is raised for it.
		/// </summary>
		public bool BrowseAvailable
		{
			get;
			private set;
		}

		public ViewSettingsGeneral(NavigateParams nav)
		{
			Nav = nav;
			InitializeComponent();
			BrowseAvailable = NetControlLibrary.Core.Controller.IsLocalGui;
			ShowMobileServer();
			// Every resource that is a C1ToolbarCommand gets a binding; keyStr is a fresh local
			// per iteration, so each handler passes its own key, and CanExecute is always true.
			foreach (var key in Resources.Keys)
			{
				var command = Resources[key] as C1.WPF.Toolbar.C1ToolbarCommand;
				if (command != null)
				{
					string keyStr = key.ToString();
					CommandBindings.Add(
						new CommandBinding(command,
							(s, e) => { Execute(keyStr, e); },
							(s, e) => { e.CanExecute = true; }));
				}
			}
		}

		/// <summary>
		/// Keys not listed do nothing; exceptions from the synchronous part of any case are shown
		/// in an error box.
		/// </summary>
		private void Execute(string key, ExecutedRoutedEventArgs e)
		{
			try
			{
				switch (key)
				{
					case "cmdClearStat":
						{
							// The parameter names the table; its prefix picks the prompt, e.g.
							// "Tasks…" gives TaskStatClearConfirm and any other prefix except
							// "Ntrip" gives "Statistic Clear". A null parameter cancels.
							var cmdParam = e.Parameter;
							if (cmdParam == null)
								return;
							var tableName = cmdParam.ToString();
							var message = "Statistic Clear";
							if (tableName.StartsWith("Ntrip"))
								message = LocalResources.Properties.Resources.NtripStatClearConfirm;
							else if(tableName.StartsWith("Tasks"))
								message = LocalResources.Properties.Resources.TaskStatClearConfirm;
							ClearStat(tableName, message);
							break;
						}
					case "cmdClearLog":
						{
							ClearHubLog();
							break;						
						}
					case "cmdCompress":
						HubController.CompressDb();
						break;
					case "cmdSave":
						SaveParams();
						break;
					case "cmdRefresh":
						LoadParams();
						break;
				}
			}
			catch (Exception ex)
			{
				UIUtilities.ShowErrorMessageBox(ex.Message);
			}
		}

		private void ClearHubLog()
		{
			if (UIUtilities.ShowConfirmationMessageBox(LocalResources.Properties.Resources.LogClearConfirm,
				LocalResources.Properties.Resources.LogClearString) == MessageBoxResult.No)
				return;

			// Hub log cleanup runs on a pool thread, and its error box is shown from that thread.
			ThreadPool.QueueUserWorkItem(context =>
			                             	{
			                             		try
			                             		{
													Nav.Client.WcfClient.LogCleanup();
			                             		}
			                             		catch (Exception ex)
			                             		{
			                             			UIUtilities.ShowErrorMessageBox(ex.Message);
			                             		}
			                             	});
			// The local log is cleared right away, without waiting for the hub cleanup.
			NetControlLibrary.Log.Clear();
		}

		public void ClearStat(string table, string confirm)
		{
			if (UIUtilities.ShowConfirmationMessageBox(confirm, LocalResources.Properties.Resources.LogClearString) ==
				MessageBoxResult.No)
				return;

			// Passes the table name, the WCF client and this view's Dispatcher to
			// HubController.ClearStat.
			ThreadPool.QueueUserWorkItem(context => HubController.ClearStat(table, Nav.Client.WcfClient, this.Dispatcher));
		}

		void WcfClientLogged(object sender, EventArgs e)
		{
			// Raised on the login's pool thread; the view is filled on its own thread.
			Dispatcher.Invoke(new Action(LoadParams));
		}

		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			// Without a WCF client yet, loading waits for the client's login event instead.
			if (Nav.Client.WcfClient != null)
			{
				LoadParams();
			}
			else
			{
				Nav.Client.OnWcfClientLogged += WcfClientLogged;
			}
		}

		private void LoadParams()
		{
			// The settings are read from the hub, which the login reads them from only after it
			// has completed. Replaces the whole DataContext, then raises change notifications for
			// the path names so bindings to them read the values again.
			Nav.Client.HubParams = Nav.Client.WcfClient.HubSettGet();
			DataContext = Nav.Client.HubParams;
			PasswordBox.Password = Nav.Client.HubParams.HubSettings.NtripPassword ?? string.Empty;
			RaisePropertyChanged("DefaultPaths");
			RaisePropertyChanged("DefaultPath");
			RaisePropertyChanged("DefaultSpectrumsPath");
			// Runs after DataContext is replaced, because GetSeparateBy reads the new HubParams
			// from it.
			separateBy.SelectedIndex = GetSeparateBy();
		}

		/// <summary>
		/// Maps the SeparateBy token to a combo index, e.g. "%DATE%" gives 2; any other value, null
		/// included, gives 3.
		/// </summary>
		private int GetSeparateBy()
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			switch (hubSettings.SeparateBy)
			{
				case "%RECEIVER_ID%":
					return 0;
				case "%RECEIVER_NAME%":
					return 1;
				case "%DATE%":
					return 2;
				default:
					return 3;
			}
		}

		private void SaveParams()
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			// An unset checkbox counts as false; the password is copied from PasswordBox here
			// instead of coming through the bound DataContext.
			hubSettings.NtripAccounts = useAccounts.IsChecked.GetValueOrDefault();
			hubSettings.UseAuth = useAuth.IsChecked.GetValueOrDefault();
			hubSettings.NtripPassword = PasswordBox.Password;
			Nav.Client.HubSettSet(hubSettings);
		}

		/// <summary>
		/// Appends the path only when absent, with case-sensitive comparison; e.g. ["C:\a"] plus
		/// "C:\b" becomes ["C:\a", "C:\b"], while adding "C:\a" again leaves it unchanged. A new
		/// array is assigned rather than the old one modified.
		/// </summary>
		private void AddDefaultPaths(string defaultPath)
		{
			try
			{
				var hubParams = (HubParams)DataContext;
				var hubSettings = hubParams.HubSettings;
				if (hubSettings == null)
					return;
				// A hub that never had a path keeps none.
				var defaultPaths = hubSettings.DefaultRawPaths ?? new string[0];
				if (!defaultPaths.Contains(defaultPath))
				{
					hubSettings.DefaultRawPaths = defaultPaths.Concat(new[] { defaultPath }).ToArray();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void BrowseButtonClick(object sender, RoutedEventArgs e)
		{
			try
			{
				var hubParams = (HubParams) DataContext;
				var hubSettings = hubParams.HubSettings;
				if (hubSettings == null)
					return;
				// An empty result, as on a cancelled dialog, changes nothing; a folder that does
				// not exist throws and is shown by the catch below.
				var strPath = UIUtilities.GetSaveFolderPath();
				if (string.IsNullOrEmpty(strPath))
					return;

				if (!Directory.Exists(strPath))
				{
					throw new Exception(String.Format(CultureInfo.CurrentCulture, "Path {0} is not exist.", strPath));
				}
				hubSettings.DefaultRawPath = strPath;
				AddDefaultPaths(hubSettings.DefaultRawPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selection can change before LoadParams has set a DataContext; those changes are
			// ignored.
			if (DataContext == null)
				return;
			var selectedItem = separateBy.SelectedItem as ComboBoxItem;
			if (selectedItem == null)
				return;
			var hubParams = (HubParams) DataContext;
			var hubSettings = hubParams.HubSettings;
			// The chosen item's Tag is the stored token, the same kind of value GetSeparateBy maps
			// back to an index.
			hubSettings.SeparateBy = selectedItem.Tag.ToString();
		}

		private void SpectrumBrowseButtonClick(object sender, RoutedEventArgs e)
		{
			try
			{
				var hubParams = (HubParams)DataContext;
				var hubSettings = hubParams.HubSettings;
				if (hubSettings == null)
					return;
				var strPath = UIUtilities.GetSaveFolderPath();
				if (string.IsNullOrEmpty(strPath))
					return;

				if (!Directory.Exists(strPath))
				{
					throw new Exception(String.Format(CultureInfo.CurrentCulture, "Path {0} is not exist.", strPath));
				}
				hubSettings.DefaultSpectrumPath = strPath;
				// The spectrum folder is added to the same DefaultRawPaths list as the raw folder.
				AddDefaultPaths(hubSettings.DefaultSpectrumPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ComboBoxSpectrumSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (DataContext == null)
				return;
			var selectedItem = separateBySpectrum.SelectedItem as ComboBoxItem;
			if (selectedItem == null)
				return;
			var hubParams = (HubParams) DataContext;
			var hubSettings = hubParams.HubSettings;
			hubSettings.SeparateBySpectrum = selectedItem.Tag.ToString();
		}

		/// <summary>
		/// Each start/stop button flips one flag and sends the whole HubSettings at once, so any
		/// other unsaved edits are sent with it.
		/// </summary>
		private void StartTcpButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnTcpIncoming = true;
			Nav.Client.HubSettSet(hubSettings);
		}

		private void StopTcpButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnTcpIncoming = false;
			Nav.Client.HubSettSet(hubSettings);
		}

		private void StartNtripButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnNtripCaster = true;
			Nav.Client.HubSettSet(hubSettings);
		}

		private void StopNtripButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnNtripCaster = false;
			Nav.Client.HubSettSet(hubSettings);
		}

		private void StartMobileInButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnMobileIncoming = true;
			Nav.Client.HubSettSet(hubSettings);
		}

		private void StopMobileInButtonClick(object sender, RoutedEventArgs e)
		{
			var hubParams = (HubParams)DataContext;
			var hubSettings = hubParams.HubSettings;
			if (hubSettings == null)
				return;
			hubSettings.EnMobileIncoming = false;
			Nav.Client.HubSettSet(hubSettings);
		}
		
		private void button1_Click(object sender, RoutedEventArgs e)
		{
			// Opens the button's context menu just below the button on a plain click.
			var btn = sender as Button;
			if (btn == null)
				return;
			btn.ContextMenu.IsEnabled = true;
			btn.ContextMenu.PlacementTarget = btn;
			btn.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			btn.ContextMenu.IsOpen = true;
		}
		
		public void ShowMobileServer()
		{
			// Only this visibility check runs in the constructor; ShowSpectra must be called by
			// others.
			jmtGb.Visibility = Config.Instance.MobileServerVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		public void ShowSpectra()
		{
			Spectrums.Visibility = Config.Instance.MetricsVisible ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
