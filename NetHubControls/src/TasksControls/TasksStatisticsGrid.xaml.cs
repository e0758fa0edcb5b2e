/*
 * Shows per-receiver automatic task statistics for a time period and lets the user drill into each
 * receiver's task log. GetStatistics fetches the summary through the client's WCF service and
 * binds it to gridStatistics. Expanding a row starts a thread-pool query for that receiver's log
 * records, which fills the nested TaskLogsDetailGrid. The detail query uses the Period property,
 * not the period passed to GetStatistics, so callers must set both. ExcelExport saves the grid to
 * an xlsx file, temporarily showing the receiver columns.
 */
using LocalResources;
using AuxControls;
using C1.WPF.DataGrid;
using C1.WPF.DataGrid.Excel;
using BraleTra.ServiceTypes;
using NetClient;
using NetControlLibrary.Views.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using NetHubControls.Controls;
using NetHubControls.TasksControls;

namespace NetHubControls.TasksControls
{
	/// <summary>
	/// Interaction logic for TasksStatisticsGrid.xaml
	/// </summary>
	public partial class TasksStatisticsGrid : UserControl, IStatisticGrid
	{
		private readonly Client _client;

		public TasksStatisticsGrid(Client client)
		{
			InitializeComponent();
			_client = client;
		}

		public string TableName { get { return "Tasks"; }}

		public string AllDeleteConfirmation
		{
			get { return LocalResources.Properties.Resources.TaskStatClearConfirm; }
		}

		/// <summary>
		/// GetDetails reads this for the detail query and the detail grid's range, while
		/// GetStatistics takes its own argument.
		/// </summary>
		public TimePeriod Period { get; set; }

		public C1DataGrid Grid { get { return gridStatistics; } }

		public void ClearAll()
		{
			// Clears the whole Tasks table on the server; no period is passed.
			_client.WcfClient.ClearTable("Tasks");
		}

		public void StartProgress()
		{
			// Invoke waits for the UI thread, so both progress methods can be called from worker
			// threads.
			Dispatcher.Invoke(() =>
			{
				reportProgress.IsProgress = true;
			});
		}

		public void StopProgress()
		{
			Dispatcher.Invoke(() =>
			{
				reportProgress.IsProgress = false;
			});
		}

		private IEnumerable<AutoTasksStatistic> GetStatistic(TimePeriod period)
		{
			return _client.WcfClient.GetAutoTasksStatistic(period);
		}

		private IEnumerable<TaskLogRecord> GetClients(string receiverId, TimePeriod period)
		{
			return _client.WcfClient.TaskLogList(0, 0, new TaskFilter()
			{
				ReceiverId = receiverId,
				TimePeriod = period
			});
		}

		private void GridCategoriesLoadedRowDetailsPresenter(object sender, C1.WPF.DataGrid.DataGridRowDetailsEventArgs e)
		{
			ClearStatus();
			GetDetails(e.Row);
		}

		private void ClearStatus()
		{
			SetStatus(string.Empty);
		}

		private void GetDetails(C1.WPF.DataGrid.DataGridRow row)
		{
			// This runs for any details presenter load. Collapsed rows, other content and rows
			// without an AutoTasksStatistic return before the progress indicator starts.
			if (row.DetailsVisibility != Visibility.Visible) return;
			var detailGrid = ((ContentControl)row.DetailsPresenter).Content as TaskLogsDetailGrid;
			if (detailGrid == null) return;
			detailGrid.Tag = row;
			var taskLogs = row.DataItem as AutoTasksStatistic;
			if (taskLogs == null) return;
			reportProgress.IsProgress = true;
			// With no Period, the detail grid keeps its previous Start and Finish, and GetClients
			// receives null.
			if (Period != null)
			{
				detailGrid.Start = Period.Start;
				detailGrid.Finish = Period.Finish;
			}

			detailGrid.ReceiverId = taskLogs.ReceiverId;

            // The query runs off the UI thread, and results are marshalled back through the
            // dispatcher. The finally block turns the progress indicator off even after a failure.
            ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					// ToList runs the query on the worker thread, so the UI thread only receives a
					// finished list.
					var details = GetClients(taskLogs.ReceiverId, Period).ToList();
					Dispatcher.Invoke(() =>
					{
						detailGrid.grid.ItemsSource = details;
					});
				}
				catch (Exception e)
				{
					SetStatus(LocalResources.Properties.Resources.StatisticsErrorString);
					NetClient.Log.Write(e);
				}
				finally
				{
					Dispatcher.Invoke(() => reportProgress.IsProgress = false);
				}
			});
		}

		private void SetStatus(string text)
		{
			// BeginInvoke queues the change without waiting, so SetStatus is callable from the
			// worker thread in GetDetails.
			Dispatcher.BeginInvoke((Action)(() =>
			                                status.Text = text));
		}

		public void GetStatistics(TimePeriod period)
		{
			ClearStatus();
			// With no client or no period, nothing is rebound and the grid keeps its old rows.
			if (_client == null) return;
			if (period == null) return;

			// The service call runs on the calling thread; only the binding goes through the
			// dispatcher.
			var statistics = GetStatistic(period);

			Dispatcher.Invoke(() =>
			{
				gridStatistics.ItemsSource = statistics;
			});
		}

		public void ExcelExport(TimePeriod period)
		{
			// Without a period, both dates keep DateTime's default value, and those defaults
			// appear in the file name.
			var start = new DateTime();
			var finish = new DateTime();
			if (period != null)
			{
				start = period.Start;
				finish = period.Finish;
			}
			var fileName = string.Format(CultureInfo.CurrentCulture, "{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}.xlsx", "Statistics", start, finish);
			var filePath = UIUtilities.GetSaveFilePath(fileName, "Save Clients Details To Excel", Environment.SpecialFolder.Personal.ToString(), "Excel file|*.xlsx");
			// An empty or null path ends the export before the grid's columns are touched.
			if (string.IsNullOrEmpty(filePath)) return;

			// For the export, column 0 is hidden and the receiver columns are shown, so the file
			// carries receiver identity; the last three lines restore the on-screen layout, also
			// after a failed save, whose error the caller shows.
			gridStatistics.Columns[0].Visibility = Visibility.Collapsed;
			gridStatistics.Columns["ReceiverId"].Visibility = Visibility.Visible;
			gridStatistics.Columns["ReceiverName"].Visibility = Visibility.Visible;

			try
			{
				gridStatistics.Save(filePath, FileFormat.Excel);
			}
			finally
			{
				gridStatistics.Columns[0].Visibility = Visibility.Visible;
				gridStatistics.Columns["ReceiverId"].Visibility = Visibility.Collapsed;
				gridStatistics.Columns["ReceiverName"].Visibility = Visibility.Collapsed;
			}
		}

		private void GridAutoGeneratingColumn(object sender, C1.WPF.DataGrid.DataGridAutoGeneratingColumnEventArgs e)
		{
			// ReceiverId and ReceiverName get localized headers but start hidden; ExcelExport
			// shows them only while saving.
			if (e.Property.Name == "ReceiverId")
			{
				e.Column.Header = LocalResources.Properties.Resources.ReceiverId;
				e.Column.Visibility = Visibility.Collapsed;
			}

			if (e.Property.Name == "ReceiverName")
			{
				e.Column.Header = LocalResources.Properties.Resources.ReceiverName;
                e.Column.Visibility = Visibility.Collapsed;
			}

			if (e.Property.Name == "FilesCount")
			{
				e.Column.Header = LocalResources.Properties.Resources.FilesCountString;
			}

			if (e.Property.Name == "Faulted")
			{
				e.Column.Header = LocalResources.Properties.Resources.FailedString;
			}

			if (e.Property.Name == "InProgress")
			{
				e.Column.Header = LocalResources.Properties.Resources.ActiveTaskString;
			}

			if (e.Property.Name == "Finished")
			{
				e.Column.Header = LocalResources.Properties.Resources.SuccessfullyString;
			}

			// Every generated column is centred, whether or not it got a header above.
			e.Column.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
		}

		private void GridAutoGeneratedColumns(object sender, EventArgs e)
		{
			// Runs once the columns exist and places Finished at display position 3.
			gridStatistics.Columns["Finished"].DisplayIndex = 3;
		}
	}
}
