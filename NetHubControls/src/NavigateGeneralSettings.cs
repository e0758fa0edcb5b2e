/*
 * Navigation node for the hub's general settings that sets only a title and builds a new settings
 * view on every Load call.
 */
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateGeneralSettings : NavigateItemBase
    {
        public NavigateGeneralSettings(NavigateParams nav) : base(nav)
        {
            Title = Resources.HubSettingsString;
        }
        public override UserControl Load()
        {
            return new ViewSettingsGeneral(Nav);
        }
    }
}
