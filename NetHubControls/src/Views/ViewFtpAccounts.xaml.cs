/*
 * Sets up a settings list for FTP accounts: a control factory and an FTP account wrapper around
 * the navigation client feed the list, and a buttons bar is built on top of that list. Any
 * exception during setup is logged and not rethrown.
 */
namespace NetHubControls.Views
{
    using System;
    using System.Windows.Controls;
    using NetClient.ServiceTypesWpfWrapper;
    using NetControlLibrary;

    /// <summary>
    /// Interaction logic for ViewFtpAccounts.xaml
    /// </summary>
    public partial class ViewFtpAccounts : UserControl
    {
        public ViewFtpAccounts(NavigateParams nav)
        {
            try
            {
                InitializeComponent();
                // Init runs after InitializeComponent because SettingsList is created by the XAML;
                // the buttons below are built from the list, so this call comes first.
                SettingsList.Init(new FtpAccountSettingsControlFactory(),
                            new FtpAccountWpfWrapper(nav.Client), nav.Client);
                buttons.Content = new NetControlLibrary.Views.Controls.SettingsButtons(SettingsList);
            }
            catch (Exception exc)
            {
                Log.Write(exc);
            }
        }
    }
}
