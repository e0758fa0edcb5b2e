using System.Windows.Controls;

namespace NetHubControls.Controls {
    /// <summary>
    /// Interaction logic for ConnectionsStatusBar.xaml
    /// </summary>
    public partial class ConnectionsStatusBar : UserControl {
        /// <summary>
        /// The XAML declares no content, so construction only runs InitializeComponent.
        /// </summary>
        public ConnectionsStatusBar() {
            InitializeComponent();
        }
    }
}
