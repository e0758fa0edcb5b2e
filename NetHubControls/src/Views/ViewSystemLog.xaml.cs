/*
 * Shows the system log one page at a time, with a record navigator supplying the offset and page
 * size. Toolbar commands come from the control's resources and are dispatched by their resource
 * key. Every reload first fetches the total count into the navigator, then fetches the page.
 * Clearing the log runs on a thread-pool thread and then triggers a refresh through the
 * Dispatcher.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using C1.WPF.Toolbar;
using BraleTra.ServiceTypes;
using LocalResources;

namespace NetHubControls.Views
{
	/// <summary>
	/// Interaction logic for ViewSystemLog.xaml
	/// </summary>
	public partial class ViewSystemLog
	{
		/// <summary>
		/// Rows per page, pushed into the navigator in the constructor.
		/// </summary>
		private const int PageSize = 50;
		private const string LastOrderBy = "CreateTime";

		readonly NetControlLibrary.NavigateParams _nav;

		public SmartCollection<LogRecord> LogRecords
		{
			get { return _logRecords; }
			set { _logRecords = value; }
		}
		private SmartCollection<LogRecord> _logRecords = new SmartCollection<LogRecord>();

		/// <param name="nav">using nav.Client</param>
		public ViewSystemLog(NetControlLibrary.NavigateParams nav) : base()
		{
			InitializeComponent();
			_nav = nav;

			// Command Bindings
			foreach (var key in Resources.Keys)
			{
				var command = Resources[key] as C1ToolbarCommand;
				if (command != null)
				{
					var keyStr = key.ToString();
					CommandBindings.Add(new CommandBinding(command,
						(s, e) => { Execute(keyStr); },
						(s, e) => { e.CanExecute = true; }));
				}
			}
			var dc = recordNavigator.DataContext as AuxControls.RecordNavigator;
			// Without a RecordNavigator data context, the constructor returns before subscribing
			// to Navigate, so paging never reloads records.
			if (dc == null) return;
			dc.PageSize = PageSize;

			recordNavigator.Navigate += Navigate;
		}

		void Execute(string key)
		{
			var dc = recordNavigator.DataContext as AuxControls.RecordNavigator;
			if (dc == null) return;
			// The control is disabled only while this call runs. For cmdClearAll, ClearAll returns
			// once the work is queued, so the control is enabled again before the clear finishes.
			IsEnabled = false;
			try
			{
				switch (key)
				{
					case "cmdClearAll":
						// The page is read again once the clear has run.
						ClearAll();
						break;
					case "cmdRefresh":
						GetRecords(dc);
						break;
				}
			}
			catch (Exception e) { AuxControls.UIUtilities.ShowErrorMessageBox(e.Message); }
			finally
			{
				IsEnabled = true;
			}
		}

		void Navigate(object sender, EventArgs e)
		{
			var recordNav = sender as AuxControls.RecordNavigator;
			if (recordNav == null)
				return;

			// Dispatcher.Invoke runs the reload on the control's UI thread, whichever thread
			// raised Navigate.
			Dispatcher.Invoke(new Action(() =>
			{
				GetRecords(recordNav);
			}));
		}

		private void GetRecords(AuxControls.RecordNavigator recordNav)
		{
			AjustRecordsNav(recordNav);
			FillRecordList(recordNav.Offset, recordNav.PageSize);
		}

		private void AjustRecordsNav(AuxControls.RecordNavigator recordNav)
		{
			var count = _nav.Client.WcfClient.LogCount(LogType.System, null);
			// With an empty log, the navigator is cleared before its count is set to zero.
			if (count == 0)
			{
				recordNav.Clear();
			}
			recordNav.SetRecordCount(count);
		}

		private void FillRecordList(int offset, int recordCount)
		{
			Dispatcher.Invoke(new Action(() => { progress.IsProgress = true; }));
			try
			{
				var records = _nav.Client.WcfClient.LogList(LogType.System, offset, recordCount, LastOrderBy, true);
				// The page replaces the collection's contents rather than appending to them; the
				// progress flag is reset in finally even if the fetch fails.
				Dispatcher.Invoke(new Action(() => { LogRecords.Clear(); LogRecords.AddRange(records); }));
			}
			catch (Exception e) { AuxControls.UIUtilities.ShowErrorMessageBox(e.Message); }
			finally { Dispatcher.Invoke(new Action(() => { progress.IsProgress = false; })); }
		}

		private void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			var count = _nav.Client.WcfClient.LogCount(LogType.System, null);
			recordNavigator.Init(count);
			// After the navigator is initialized with the current count, it is sent to its last
			// page to show the first records.
			recordNavigator.LastButtonClick(null, null);
		}

		private void UserControlUnloaded(object sender, RoutedEventArgs e)
		{
		}

		public void ClearAll()
		{
			// Only an explicit No cancels; any other answer goes on to clear.
			if (AuxControls.UIUtilities.ShowConfirmationMessageBox(LocalResources.Properties.Resources.LogClearConfirm, LocalResources.Properties.Resources.LogClearString) == MessageBoxResult.No)
				return;

			progress.IsProgress = true;
			// The clear runs on a pool thread, so error messages, the progress reset and the refresh
			// go back through the Dispatcher.
			ThreadPool.QueueUserWorkItem(c =>
			{
				try
				{
					HubController.ClearStat("SystemLog", _nav.Client.WcfClient, Dispatcher);
				}
				catch(Exception e)
				{
					Dispatcher.Invoke(new Action(() => { AuxControls.UIUtilities.ShowErrorMessageBox(e.Message); }));
				}
				finally
				{
					// The refresh runs whether the clear succeeded or failed, so the page always
					// reflects the server's current state.
					Dispatcher.Invoke(new Action(() => { progress.IsProgress = false; Execute("cmdRefresh"); }));
				}
			});
		}
	}
}
