/*
 * Backs a view for notification settings. On construction it fetches the current NotifSettings
 * from the service client, binds them as the DataContext and copies the password into the
 * PasswordBox by hand. Edits to the fields fire change handlers that enable Apply once the control
 * is loaded. Apply checks up to four receiver addresses on the UI thread, saves through the
 * service on a thread-pool worker and disables Apply on success. Test sends the same settings to
 * the service on a worker while a progress indicator is shown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Mail;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetControlLibrary;

namespace NetHubControls.Views
{
    public partial class ViewNotification
    {
        /// <summary>
        /// Service access for reading, saving and testing settings; set once in the constructor.
        /// </summary>
        private readonly NavigateParams _nav;
        private NotifSettings _settings;

        public ViewNotification(NavigateParams nav)
        {
            _nav = nav;
            InitializeComponent();
            // The level list offers every value of LogRecordType.
            NotifLevel.ItemsSource = Enum.GetValues(typeof(LogRecordType));

            // Runs synchronously on the UI thread, and a failure here propagates out of the
            // constructor.
            var settings = _nav.Client.WcfClient.NotifGet();
            DataContext = settings;
            // A PasswordBox cannot be bound.
            Password.Password = settings.Password;
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void Load()
        {

        }

        private void TestClick(object sender, RoutedEventArgs e)
        {
            var settings = GetSettings();

            // The service call runs off the UI thread, so each touch of a control goes through
            // Dispatcher.Invoke, which blocks the worker until the UI has handled it.
            ThreadPool.QueueUserWorkItem(c =>
                {
                    try
                    {
                        Dispatcher.Invoke(() => { progress.Visibility = Visibility.Visible; });
                        _nav.Client.WcfClient.NotifTest(settings);
                        Dispatcher.Invoke(() => UIUtilities.ShowInfoMessageBox(LocalResources.Properties.Resources.SuccessfullyString));
                    }
                    catch (Exception ex)
                    {
                        Dispatcher.Invoke(() => UIUtilities.ShowErrorMessageBox(ex.Message));
                    }
                    finally
                    {
                        // Hides the progress indicator after both success and failure.
                        Dispatcher.Invoke(() => { progress.Visibility = Visibility.Collapsed; });
                    }
                }
                );
        }

        private void ApplyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty boxes are skipped. The first bad address throws, the outer catch shows it,
                // and no save is queued.
                if (!string.IsNullOrEmpty(ReceiveEmail1.Text)) { CheckEmailAddress(ReceiveEmail1.Text); }
                if (!string.IsNullOrEmpty(ReceiveEmail2.Text)) { CheckEmailAddress(ReceiveEmail2.Text); }
                if (!string.IsNullOrEmpty(ReceiveEmail3.Text)) { CheckEmailAddress(ReceiveEmail3.Text); }
                if (!string.IsNullOrEmpty(ReceiveEmail4.Text)) { CheckEmailAddress(ReceiveEmail4.Text); }

                var settings = GetSettings();
                ThreadPool.QueueUserWorkItem(c =>
                    {
                        try
                        {
                            _nav.Client.WcfClient.NotifSave(settings);
                            // Apply stays enabled if the save throws, so the user can press it
                            // again.
                            Dispatcher.Invoke(() => { Apply.IsEnabled = false; });
                        }
                        catch (Exception ex)
                        {
                            Dispatcher.Invoke(() => UIUtilities.ShowErrorMessageBox(ex.Message));
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Returns the bound object itself with the current password written into it.
        /// </summary>
        private NotifSettings GetSettings()
        {
            // Null if DataContext is not a NotifSettings. The password typed is taken in.
            var settings = DataContext as NotifSettings;
            if (settings != null)
                settings.Password = Password.Password;
            return settings;
        }

        private static void CheckEmailAddress(string emailAddress)
        {
            if (String.IsNullOrEmpty(emailAddress))
                throw new ArgumentNullException("emailAddress");

            try
            {
                // Constructed only for its parsing check; a malformed address makes it throw.
                new MailAddress(emailAddress);
            }
            catch (Exception ex)
            {
                // Rethrown with the address appended to the parser's message, so the message shows
                // which entry was rejected.
                throw new Exception(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "{0} {1}", ex.Message, emailAddress));
            }

        }

        private void EnabledChecked(object sender, RoutedEventArgs e)
        {
            // Setting the DataContext and password in the constructor can fire these change
            // handlers before the control is loaded. The IsLoaded check keeps that initial fill
            // from enabling Apply.
            if (IsLoaded)
            {
                Apply.IsEnabled = true;
            }
        }

        private void NotifLevelSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                Apply.IsEnabled = true;
            }
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                Apply.IsEnabled = true;
            }
        }

        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (IsLoaded)
            {
                Apply.IsEnabled = true;
            }
        }
 
    }
}
