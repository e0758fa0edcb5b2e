/*
 * Lists the hub's NTRIP server settings for a client and places a SettingsButtons panel that acts
 * on that same list.
 */
using System.Windows.Controls;
using NetClient;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;
using NetClient.ServiceTypesWpfWrapper;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// Interaction logic for NtripServerList.xaml
    /// </summary>
    public partial class NtripServerList : UserControl
    {
        public NtripServerList()
        {
            InitializeComponent();
        }

        public void Init(Client client)
        {
            try
            {
                // The factory builds the editor controls, and the wrapper gives the list its
                // client-bound data.
                SettingsList.Init(new NtripServerSettingsControlFactory(), new NtripServerWpfWrapper(client), client);
                buttons.Content = new SettingsButtons(SettingsList);
            }
            catch (System.Exception ex)
            {
                // A failure here is logged and not rethrown, so the buttons may be left unset.
                NetControlLibrary.Log.Write(ex);
            }
        }

    }
}
