/*
 * Builds the NTRIP subscribers view by passing the client from the navigation parameters to its
 * admin, clients, errors and statistics elements. This happens after the markup loads, which must
 * come first so those named elements exist.
 */
namespace NetHubControls.Ntrip
{
    using System.Windows;
    using System.Windows.Controls;
    using NetControlLibrary;

    public partial class NtripSubscribersView
    {
        public NtripSubscribersView(NavigateParams nav)
        {
            InitializeComponent();
            admin.Init(nav.Client);
            clients.Init(nav.Client);
            errors.Init(nav.Client);
            statistics.Init(nav.Client);
        }

        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
