/*
 * The control edits the FtpAccountWpfWrapper that is its DataContext. Text and check-box changes
 * only mark the account edited. The password is copied by hand in both directions, guarded by
 * _loadingPassword. The check runs on a pool thread and shows its result back on the UI thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using AuxControls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls
{
    /// <summary>
    /// Editor of an FTP account: every change marks the account edited.
    /// </summary>
    public partial class FtpAccountSettingsControl : UserControl
    {
        /// <summary>
        /// True only while DataContextChanged fills the box, because PasswordChanged also fires on
        /// that assignment made from code.
        /// </summary>
        private bool _loadingPassword;

        public FtpAccountSettingsControl()
        {
            InitializeComponent();
        }

        private FtpAccountWpfWrapper Wrapper
        {
            get { return DataContext as FtpAccountWpfWrapper; }
        }

        private void UserControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The box shows the account's password without marking it edited.
            _loadingPassword = true;
            // A null DataContext clears the box so the previous account's password is not left
            // showing, and a null password is shown as empty.
            password.Password = Wrapper == null ? string.Empty : Wrapper.FtpAccount.Password ?? string.Empty;
            _loadingPassword = false;
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SetEdited();
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited();
        }

        private void PasswordBoxPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_loadingPassword || Wrapper == null)
                return;
            // PasswordBox.Password is not a dependency property and cannot be bound, so the value
            // is copied to the account here.
            Wrapper.FtpAccount.Password = password.Password;
            SetEdited();
        }

        private void SetEdited()
        {
            if (Wrapper != null)
                Wrapper.Edited = true;
        }

        /// <summary>
        /// The hub tries the account as it stands in the editor; its answer is shown.
        /// </summary>
        private void CheckClick(object sender, RoutedEventArgs e)
        {
            // The wrapper is taken on the UI thread, because DataContext cannot be read from the
            // pool thread; the worker then checks the account that was shown at the click.
            var wrapper = Wrapper;
            if (wrapper == null)
                return;
            ThreadPool.QueueUserWorkItem(c =>
            {
                try
                {
                    var result = wrapper.CheckFtpaccount();
                    // Invoke is synchronous, so the worker waits until the message box is closed.
                    Dispatcher.Invoke(new Action(() => UIUtilities.ShowInfoMessageBox(result)));
                }
                catch (Exception ex)
                {
                    // Any failure of the check is shown by its message only.
                    Dispatcher.Invoke(new Action(() => UIUtilities.ShowErrorMessageBox(ex.Message)));
                }
            });
        }
    }
}
