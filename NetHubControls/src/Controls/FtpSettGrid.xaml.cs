/*
 * Shows a grid of settings whose list, refresh and removal all come from an ISettingGrid passed in
 * through SetStrategy; the control itself keeps only that reference and a loaded flag. The
 * constructor binds each C1ToolbarCommand found in the control's resources to Execute, keyed by
 * its resource key, and Execute sends "cmdDelete" to DeleteSettings with the command parameter. A
 * deletion asks the user to confirm, then runs RemoveSetting on a thread-pool thread. On the first
 * load while visible the strategy refreshes its list. Rows added with Added set are opened and
 * scrolled into view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AuxControls;
using C1.WPF.DataGrid;
using C1.WPF.Toolbar;
using BraleTra.ServiceTypes;

namespace NetHubControls.Controls
{
	#region <<  UserSettingsHandler  >>

	/// <summary>
	/// Interaction logic for FtpSettGrid.xaml
	/// </summary>
	public partial class FtpSettGrid : UserControl, ISettingCollection
	{
		#region <<  Vars  >>

		/// <summary>
		/// Strategy that owns the setting list and does the refresh and removal work; it is
		/// assigned only by SetStrategy.
		/// </summary>
		private ISettingGrid _settingGrid;
		/// <summary>
		/// Set after the first load while visible, so the list is refreshed once per instance even
		/// when Loaded fires again.
		/// </summary>
		private bool _loaded;

		#endregion

		#region <<  GET / SET  >>

		public SmartCollection<GridSettingItem> SettingList
		{
			get 
			{
				// Requires SetStrategy to have been called; otherwise this access throws.
				return _settingGrid.SettingList;
			}
		}
		#endregion
		#region <<  Constructor  >>

		/// <summary>
		/// Constructor
		/// </summary>
		public FtpSettGrid()
		{
			InitializeComponent();

			C1ToolbarCommand cmd;
		
			foreach (var keyRes in Resources.Keys) 
			{
				cmd = Resources[keyRes] as C1ToolbarCommand;

				if (cmd != null) 
				{
					// Captured inside the loop so that each binding passes its own resource key to
					// Execute.
					string keyStr = keyRes.ToString();
				
					// The binding is registered for this instance, and CanExecute is always true.
					CommandBindings.Add
					(
						new CommandBinding(cmd, ((s, e) => Execute(keyStr, e)), ((s, e) => e.CanExecute = true))
					);
				}
			}
		}
		#endregion
		#region <<  Execute - Handle  >>

		/// <summary>
		/// Execute
		/// </summary>
		private void Execute(string key, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			try
			{
				switch (key)
				{
		
				case "cmdDelete":
					DeleteSettings(e.Parameter as GridSettingItem);
					break;
		
				default :
		
					break;
		
				} // EndSwitch

			}
			catch (Exception ex)
			{
				// Exceptions thrown by a handler on this thread are shown to the user instead of
				// propagating. The queued removal runs elsewhere, so this catch does not see its
				// errors.
				UIUtilities.ShowErrorMessageBox(ex.Message);
			}
		}

		#endregion

		#region  << Public >>

		/// <summary>
		/// SetStrategy
		/// </summary>
		public void SetStrategy(ISettingGrid settingGgrid)
		{
			_settingGrid = settingGgrid;
		}
		/// <summary>
		/// Delete Settings
		/// </summary>
		/// <param name="item"></param>
		public void DeleteSettings(GridSettingItem item) 
		{
			if (UIUtilities.ShowConfirmationMessageBox(item.Settings.DeleteConfirmationString) == MessageBoxResult.No)
			{
				return;
			}
			// The removal runs on a pool thread so the confirmed delete does not block the UI.
			System.Threading.ThreadPool.QueueUserWorkItem(c => _settingGrid.RemoveSetting(item));
		}

		#endregion

		#region <<  GridSettings Events  >>

		private void GridSettingsRowsAdded(object sender, DataGridRowsAddedEventArgs e)
		{
			var grid = sender as C1DataGrid;
			if (grid == null) 
			{
				return;
			}

			foreach (var row in e.AddedRows) 
			{
				var item = row.DataItem as GridSettingItem;
				if (item == null) 
				{
					// Stops at the first row whose item is not a GridSettingItem, so the rows
					// after it are not checked.
					break;
				}
				if (item.Added)
				{
					row.DetailsVisibility = Visibility.Visible;
					grid.ScrollIntoView(row.Index, 1);
				}
			}
		}
		#endregion

		#region <<  UserControl Events  >>

		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			if (_loaded)
			{
				return;
			}
			// A load while hidden skips the refresh and leaves _loaded false, so a later Loaded
			// event tries again.
			if (!IsVisible)
			{
				return;
			}
			_settingGrid.RefreshSettingsList();

			_loaded = true;
		}
		#endregion

	}

	#endregion
}
