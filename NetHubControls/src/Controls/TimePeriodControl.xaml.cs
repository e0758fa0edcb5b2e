using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using BraleTra.ServiceTypes;
using System.Windows.Controls;

namespace NetHubControls.Controls
{
	public partial class TimePeriodControl
	{
		public TimePeriodControl()
		{
			InitializeComponent();
			// The default period is the last seven days up to now, in UTC.
			DataContext = new TimePeriod {
				Start = DateTime.UtcNow.AddDays(-7),
				Finish = DateTime.UtcNow
			};
		}

		/// <summary>
		/// A picked day is its midnight: the period ends at the end of that day, so that the day's
		/// records are in it.
		/// </summary>
		private void FinishChanged(object sender, SelectionChangedEventArgs e)
		{
			var picker = (DatePicker)sender;
			var period = DataContext as TimePeriod;
			if (period != null && picker.SelectedDate.HasValue)
				period.Finish = picker.SelectedDate.Value.Date.AddDays(1).AddTicks(-1);
		}
	}


	public partial class SettingsConnGrid : UserControl, ISettingCollection
	{
		/// <summary>
		/// SetStrategy must be called before SettingList or DeleteSettings is used; until then this
		/// field is null.
		/// </summary>
		private ISettingGrid _settingGrid;
		public SmartCollection<GridSettingItem> SettingList
		{
			get
			{
				return _settingGrid.SettingList;
			}
		}

		public SettingsConnGrid()
		{
			InitializeComponent();
			// Each C1ToolbarCommand in the resources is bound for this instance and routed to
			// Execute by its resource key. CanExecute is always true, and only "cmdDelete" does
			// anything.
			foreach (var key in Resources.Keys)
			{
				var tbCmd = Resources[key] as C1.WPF.Toolbar.C1ToolbarCommand;

				if (null == tbCmd)
					continue;

				var keyStr = key.ToString();
				CommandBindings.Add(
																  new CommandBinding(tbCmd, (s, e) => Execute(keyStr, e),
																							(s, e) => e.CanExecute = true));
			}
		}

		private void Execute(string key, ExecutedRoutedEventArgs e)
		{
			try
			{
				switch (key)
				{
					case "cmdDelete":
						DeleteSettings(e.Parameter as GridSettingItem);
						break;
				}
			}
			catch (Exception ex)
			{
				// RemoveSetting runs on a pool thread, so its errors do not reach this handler.
				AuxControls.UIUtilities.ShowErrorMessageBox(ex.Message);
			}
		}

		public void SetStrategy(ISettingGrid settingGgrid)
		{
			_settingGrid = settingGgrid;
		}

		public void DeleteSettings(GridSettingItem item)
		{
			// Only an explicit No cancels the delete.
			if (AuxControls.UIUtilities.ShowConfirmationMessageBox(item.Settings.DeleteConfirmationString) ==
				 MessageBoxResult.No)
				return;

			ThreadPool.QueueUserWorkItem(_ => { _settingGrid.RemoveSetting(item); });
		}

		private void GridSettingsRowsAdded(object sender, C1.WPF.DataGrid.DataGridRowsAddedEventArgs e)
		{
			var grid = sender as C1.WPF.DataGrid.C1DataGrid;

			if (grid == null)
				return;

			foreach (var row in e.AddedRows)
			{
				var tsi = row.DataItem as GridSettingItem;

				if (tsi == null)
					break;

				// Only newly added items get their details expanded and scrolled into view.
				if (!tsi.Added)
					continue;

				row.DetailsVisibility = Visibility.Visible;
				grid.ScrollIntoView(row.Index, 1);
			}
		}
	}
}
