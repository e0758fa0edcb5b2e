/*
 * Shows the user accounts fetched from the service through nav.Client.WcfClient, and lets rows be
 * added, edited, saved and deleted, with any service exception written to Status. Rows are Record
 * objects in one observable collection bound to listView. Each row carries newRecord, set until
 * the service has accepted the row, and Edited, which shows unsaved changes. Save picks UserAdd or
 * UserEdit from newRecord, and Delete calls the service only for rows it already holds. Each
 * password box finds its row through its Tag and copies the value by hand in both directions.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using NetControlLibrary;

namespace NetHubControls.Views
{
    /// <summary>
    /// Interaction logic for ViewSettingsUsers.xaml
    /// </summary>
    public partial class ViewSettingsUsers : UserControl
    {
        /// <summary>
        /// Supplies the client for every service call.
        /// </summary>
        private readonly NavigateParams nav;
        private readonly ObservableCollection<Record> _records = new ObservableCollection<Record>();

        public ViewSettingsUsers(NavigateParams nav)
        {
            this.nav = nav;
            InitializeComponent();
            // The list binds to this single collection instance, so Load clears and refills it
            // rather than replacing it.
            listView.DataContext = _records;
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Load();
            }
            catch (Exception ex)
            {
                Status.Text = ex.Message;
            }
        }

        private void Load()
        {
            // The list is fetched before clearing, so if UserGetList throws, the rows already
            // shown stay and the caller reports the message.
            var records = nav.Client.WcfClient.UserGetList();

            _records.Clear();
            foreach (var record in records)
            {
                // Each setter of Enabled, Description, Login and Password sets Edited to true, so
                // Edited = false has to come last to leave a freshly loaded row unedited.
                var row = new Record
                    {
                        newRecord = false,
                        uuid = record.uuid,
                        Enabled = record.Enabled,
                        Description = record.Description,
                        Login = record.Login,
                        Password = record.Password,
                        Edited = false,
                    };
                _records.Add(row);
            }
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            Status.Text = String.Empty;
            // A random uuid and newRecord = true make the first Save call UserAdd, and Edited =
            // true shows the row as unsaved.
            var row = new Record
            {
                newRecord = true,
                uuid = UUID.Random(),
                Enabled = true,
                Description = "",
                Login = "",
                Password = "",
                Edited = true,
            };
            _records.Add(row);
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            Status.Text = String.Empty;
            try
            {
                Load();
            }
            catch (Exception ex)
            {
                Status.Text = ex.Message;
            }
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            Status.Text = String.Empty;
            var button = (Button)sender;
            // The button's Content is expected to be the row's Record, and nothing happens
            // otherwise.
            var record = button.Content as Record;
            if (record != null)
            {
                const MessageBoxButton buttons = MessageBoxButton.OKCancel;
                const MessageBoxImage icon = MessageBoxImage.Warning;
                MessageBoxResult result = MessageBox.Show("Do you want to delete this record?", "User Log",
                    buttons, icon);

                if (result == MessageBoxResult.OK)
                {
                    // A saved row leaves the list only after UserDelete succeeds, so on failure it
                    // stays; an unsaved row exists only here and is simply removed.
                    if (!record.newRecord)
                    {
                        try
                        {
                            nav.Client.WcfClient.UserDelete(record.uuid);
                            _records.Remove(record);
                        }
                        catch (Exception ex)
                        {
                            Status.Text = ex.Message;
                        }
                    }
                    else
                    {
                        _records.Remove(record);
                    }
                }
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            Status.Text = String.Empty;
            var button = (Button)sender;
            var record = button.Content as Record;
            if (record != null)
            {
                try
                {
                    var info = new UserInfo
                    {
                        uuid = record.uuid,
                        Enabled = record.Enabled,
                        Description = record.Description,
                        Login = record.Login,
                        Password = record.Password,
                    };

                    // For example, a row made by Add_Click is added once, and after that its flag
                    // is false and later saves call UserEdit.
                    if (record.newRecord)
                    {
                        nav.Client.WcfClient.UserAdd(info);
                    }
                    else
                    {
                        nav.Client.WcfClient.UserEdit(info);
                    }

                    // The flags are cleared only after the service call returns, so after an
                    // exception the row stays edited and new, and the next Save repeats the same
                    // call.
                    record.Edited = false;
                    record.newRecord = false;
                }
                catch (Exception ex)
                {
                    Status.Text = ex.Message;
                }
            }
        }


        /// <summary>
        /// Filling the box can lead to record.Password being set, which marks Edited true, so the
        /// earlier Edited value is kept and restored.
        /// </summary>
        private void UserPassword_Loaded(object sender, RoutedEventArgs e)
        {
            var sendbox = sender as PasswordBox;
            var record = sendbox.Tag as Record;
            var edited = record.Edited;
            sendbox.Password = record.Password;
            record.Edited = edited;
        }

        /// <summary>
        /// A typed password goes into the row, which it marks edited.
        /// </summary>
        private void UserPassword_Changed(object sender, RoutedEventArgs e)
        {
            var sendbox = sender as PasswordBox;
            var record = sendbox.Tag as Record;
            // Going through the Password setter marks the row edited and raises change
            // notifications for both Edited and Password.
            record.Password = sendbox.Password;
        }
    }

    /// <summary>
    /// Row model for one user. The Enabled, Description and Login setters set Edited but raise no
    /// notification of their own, while Password and Edited raise PropertyChanged.
    /// </summary>
    public class Record : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void raisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Identifies the user to UserEdit and UserDelete, and is fixed when the row is loaded or
        /// created.
        /// </summary>
        public UUID uuid;

        private bool _enabled;
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Edited = true;
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                Edited = true;
            }
        }

        private string _login;
        public string Login
        {
            get { return _login; }
            set
            {
                _login = value;
                Edited = true;
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                Edited = true;
                raisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// True until Save has added the row on the service, and it selects add over edit.
        /// </summary>
        public bool newRecord;

        private bool _edited;
        public bool Edited
        {
            get { return _edited; }
            set
            {
                _edited = value;
                raisePropertyChanged("Edited");
            }
        }
    }
}
