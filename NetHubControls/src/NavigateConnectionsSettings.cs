/*
 * Navigation node for connection settings that holds a title and an icon path; every Load builds a
 * new connections view, so nothing is cached between selections.
 */
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateConnectionsSettings : NavigateItemBase
    {

        public NavigateConnectionsSettings(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.HubConnectionString;
            Image = @"Images/icon_connections.png";
        }

        public string Image { get; set; }


        public override UserControl Load()
        {
            return new ViewConnections(Nav);
        }

    }

}
