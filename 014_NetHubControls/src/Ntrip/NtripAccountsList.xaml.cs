using System.Windows.Controls;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// The caster's client accounts, each with its editor.
    /// </summary>
    public partial class NtripAccountsList : UserControl
    {
        public NtripAccountsList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called after construction; on failure the exception is logged and the list is
        /// left without buttons.
        /// </summary>
        public void Init(Client client)
        {
            try
            {
                SettingsList.Init(new NtripAccountSettingsControlFactory(), new NtripAccountWpfWrapper(client), client);
                buttons.Content = new SettingsButtons(SettingsList);
            }
            catch (System.Exception ex)
            {
                NetControlLibrary.Log.Write(ex);
            }
        }
    }
}
