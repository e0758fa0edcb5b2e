/*
 * Shows the receiver accounts from the service as editable rows and writes each row back on its
 * own. Load replaces the whole list with the server's data. Add creates rows that exist only
 * locally until saved. Save sends an add or an edit, depending on NewRecord. Delete removes a row,
 * and calls the service first when the row has already been saved.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BraleTra.ServiceTypes;
using NetControlLibrary;

namespace NetHubControls.Views
{
	/// <summary>
	/// Interaction logic for ViewReceiversAccounts.xaml
	/// </summary>
	public partial class ViewReceiversAccounts
	{
		/// <summary>
		/// Row model for one account. Edited starts false and turns true through any of the four
		/// editable setters. Only Edited raises PropertyChanged, so the view is notified of that
		/// flag alone.
		/// </summary>
		class Record : System.ComponentModel.INotifyPropertyChanged
		{
			private void RaisePropertyChanged(string propertyName)
			{
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}

			public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

			public UUID UUID;

			public bool Enabled
			{
				get { return _enabled; }
				set { _enabled = value; Edited = true; }
			}
			private bool _enabled;

			public string Description
			{
				get { return _description; }
				set { _description = value; Edited = true; }
			}
			private string _description;

			public string Login
			{
				get { return _login; }
				set { _login = value; Edited = true; }
			}
			private string _login;

			public string Password
			{
				get { return _password; }
				set { _password = value; Edited = true; }
			}
			private string _password;

			/// <summary>
			/// Tells SaveClick to call add instead of edit, and lets DeleteClick drop the row
			/// without contacting the service.
			/// </summary>
			public bool NewRecord;

			public bool Edited
			{
				get { return _edited; }
				set { _edited = value; RaisePropertyChanged("Edited"); }
			}
			private bool _edited;
		}

		readonly NavigateParams _nav;
		readonly ObservableCollection<Record> _records = new ObservableCollection<Record>();

		public ViewReceiversAccounts(NavigateParams nav)
		{
			_nav = nav;
			InitializeComponent();

			listView.DataContext = _records;
		}

		void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			Load();
		}

		private void Load()
		{
			// The list is cleared only after the fetch succeeds, so a failed call leaves the
			// current rows in place and only sets the status text.
			RcAccountInfo[] accounts;
			try
			{
				accounts = _nav.Client.WcfClient.RcAccountGetList();
			}
			catch (System.Exception ex)
			{
				Status.Text = ex.Message;
				return;
			}
			_records.Clear();
			foreach (RcAccountInfo account in accounts)
			{
				// The initializers for Enabled, Description, Login and Password each set Edited to
				// true through their setters, so Edited = false must stay last to mark loaded rows
				// as unchanged.
				var record = new Record
				{
					NewRecord = false,
					UUID = account.uuid,
					Enabled = account.Enabled,
					Description = account.Description,
					Login = account.Login,
					Password = account.Password,
					Edited = false
				};
				_records.Add(record);
			}
		}

		void AddClick(object sender, RoutedEventArgs e)
		{
			// The UUID is generated here on the client, and the row stays local until SaveClick
			// sends it with RcAccountAdd.
			Record record = new Record
			{
				NewRecord = true,
				UUID = UUID.Random(),
				Enabled = true,
				Description = "",
				Login = "",
				Password = "",
				Edited = true
			};
			_records.Add(record);
		}

		void RefreshClick(object sender, RoutedEventArgs e)
		{
			Load();
		}

		void DeleteClick(object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			// Each row's button carries its Record as Content, which is how the handler finds the
			// row it belongs to.
			Record currentRecord = button.Content as Record;
			if (currentRecord != null)
			{
				var mr = MessageBox.Show("Do you want to delete this record?", "User Log", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
				if (mr == MessageBoxResult.OK)
				{
					if (!currentRecord.NewRecord)
					{
						try
						{
							_nav.Client.WcfClient.RcAccountDelete(currentRecord.UUID);
							// For a saved row, it is removed from the list only after the service
							// delete succeeds; on failure it stays and the status shows the error.
							_records.Remove(currentRecord);
						}
						catch (System.Exception ex)
						{
							Status.Text = ex.Message;
						}
					}
					else
					{
						_records.Remove(currentRecord);
					}
				}
			}
		}

		void SaveClick(object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			Record currentRecord = button.Content as Record;
			if (currentRecord == null) return;
			try
			{
				RcAccountInfo accountInfo = new RcAccountInfo
				{
					uuid = currentRecord.UUID,
					Enabled = currentRecord.Enabled,
					Description = currentRecord.Description,
					Login = currentRecord.Login,
					Password = currentRecord.Password
				};
				if (currentRecord.NewRecord)
				{
					_nav.Client.WcfClient.RcAccountAdd(accountInfo);
				}
				else
				{
					_nav.Client.WcfClient.RcAccountEdit(accountInfo);
				}
				// Both flags are cleared only after the service call succeeds. A failed save
				// leaves the row marked edited and still new, so the next save repeats the same
				// add or edit.
				currentRecord.Edited = false;
				currentRecord.NewRecord = false;
			}
			catch (System.Exception ex)
			{
				Status.Text = ex.Message;
			}
		}
	}
}
