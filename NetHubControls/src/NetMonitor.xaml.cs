using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace NetHubControls
{
    public partial class NetMonitor
    {
        public NetMonitor(Assembly asm)
        {
            // The receiver screens and the log find their files under the program's name, where
            // the hub keeps its own.
            NetControlLibrary.Config.AppName = asm.GetName().Name;
            InitializeComponent();
        }

        /// <summary>
        /// Runs after load so the named navigation panel and content host already exist.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            HubController.Instance.Create(Dispatcher, NavigatePanel, Control);
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            HubController.Instance.Stop();
        }

        /// <summary>
        /// Selects the map of the first hub and centres it on the point.
        /// </summary>
        public void NavigateToMap(Point center)
        {
            var map = HubController.Instance.Hubs.SelectMany(hub => hub.Items).OfType<NavigateMap>().FirstOrDefault();
            if (map == null)
                return;
            // The map's view exists from here on, so it can be centred whether or not the
            // selection below has shown it yet.
            map.Load();
            NavigatePanel.NavigateToTab(map.Tag);
            map.CenterTo(center);
        }
    }
}
