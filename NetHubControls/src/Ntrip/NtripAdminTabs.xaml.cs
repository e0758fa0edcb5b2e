using System.Windows;
using System.Windows.Controls;
using NetControlLibrary;
using NetControlLibrary.Views.Controls;

namespace NetHubControls.Ntrip
{
    /// <summary>
    /// Interaction logic for NtripAdminTabs.xaml
    /// </summary>
    public partial class NtripAdminTabs
    {
        /// <summary>
        /// The account and server tabs are both declared in XAML.
        /// </summary>
        public NtripAdminTabs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both tabs list the accounts of this client's hub.
        /// </summary>
        public void Init(NetClient.Client client)
        {
            clients.Init(client);
            servers.Init(client);
        }

        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
