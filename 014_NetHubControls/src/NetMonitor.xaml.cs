using System.IO;
using System.Reflection;
using System.Windows;

namespace NetHubControls
{
    public partial class NetMonitor
    {
        public NetMonitor(Assembly asm)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after load so the named navigation panel and content host already exist.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            HubController.Instance.Create(Dispatcher, NavigatePanel, Control);
        }
    }
}
