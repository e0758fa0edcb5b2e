/*
 * Navigation node titled for monitoring, with an empty child list. Its Load returns null, so
 * selecting it supplies no view of its own.
 */
using System.Collections.Generic;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateHubToMonitorConnections : NavigateItemBase
    {
        public NavigateHubToMonitorConnections(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.MonitoringString;
            Items = new List<object>();
        }

        public override UserControl Load()
        {
            return null;
        }
    }
}
