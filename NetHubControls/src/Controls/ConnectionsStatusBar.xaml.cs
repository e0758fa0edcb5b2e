using System.Windows.Controls;

namespace NetHubControls.Controls {
    /// <summary>
    /// Interaction logic for ConnectionsStatusBar.xaml
    /// </summary>
    public partial class ConnectionsStatusBar : UserControl {
        /// <summary>
        /// Shows the connection state of the client's data, which the owner sets as DataContext.
        /// </summary>
        public ConnectionsStatusBar() {
            InitializeComponent();
        }
    }
}
