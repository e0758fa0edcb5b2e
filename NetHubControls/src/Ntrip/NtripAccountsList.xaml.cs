using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// The caster's client accounts in their grid, each with its editor in its row.
    /// </summary>
    public partial class NtripAccountsList : UserControl
    {
        public NtripAccountsList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called after construction; on failure the exception is logged and the list is
        /// left without buttons. The grid and its buttons share one SettingGrid.
        /// </summary>
        public void Init(Client client)
        {
            try
            {
                var accounts = new Controls.SettingGrid(new NtripAccountSettingsControlFactory(), new NtripAccountWpfWrapper(client), client, SettingsList);
                SettingsList.SetStrategy(accounts);
                buttons.Content = new SettingsButtons(accounts);
            }
            catch (System.Exception ex)
            {
                NetControlLibrary.Log.Write(ex);
            }
        }
    }
}
