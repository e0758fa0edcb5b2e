/*
 * Keeps a PasswordBox in step with the password of the account in the DataContext, and flags the
 * settings in the DataContext as edited when a field changes. Text and password edits set both
 * Edited and Replace, while a checkbox click sets Edited and clears Replace. When the DataContext
 * changes, the box is refilled under a guard flag so that this refill is not mistaken for user
 * input.
 */
using System.Windows;
using System.Windows.Controls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// Interaction logic for NtripAccountControl.xaml
    /// </summary>
    public partial class NtripAccountControl : UserControl
    {
        /// <summary>
        /// True only while UserControlDataContextChanged writes the box, so PasswordBoxTextChanged
        /// can tell that write from typing.
        /// </summary>
        private bool _loadingPassword;

        public NtripAccountControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The box shows the account's password without marking the account edited.
        /// </summary>
        private void UserControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var wrapper = DataContext as NtripAccountBaseWpfWrapper;
            // Assigning Password raises the box's change handler at once, which sees this flag and
            // returns instead of writing back and setting Edited.
            _loadingPassword = true;
            // A null wrapper, a null account or a null password all leave the box empty.
            PasswordBox.Password = wrapper == null || wrapper.NtripAccount == null ? string.Empty : wrapper.NtripAccount.Password ?? string.Empty;
            _loadingPassword = false;
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            SetEdited(true,true);
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            SetEdited(true,false);
        }

        private void PasswordBoxTextChanged(object sender, RoutedEventArgs e)
        {
            var wrapper = DataContext as NtripAccountBaseWpfWrapper;
            if (_loadingPassword || wrapper == null || wrapper.NtripAccount == null)
                return;
            wrapper.NtripAccount.Password = PasswordBox.Password;
            SetEdited(true,true);
        }

        /// <summary>
        /// Nothing is changed unless the DataContext is a SettingsWpfWrapper.
        /// </summary>
        private void SetEdited(bool edit,bool replace)
        {
            var wrapper = DataContext as SettingsWpfWrapper;
            if (wrapper == null)
                return;
            wrapper.Edited = edit;
            wrapper.Replace = replace;
        }

    }
}
