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

        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
