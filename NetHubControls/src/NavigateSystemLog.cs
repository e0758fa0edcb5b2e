/*
 * Navigation node for the hub's logs with an empty child list. Each Load creates a new system log
 * view, so nothing is kept between selections.
 */
using System.Collections.Generic;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateSystemLog : NavigateItemBase
    {
        public NavigateSystemLog(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.HubLogsString;  
            Items = new List<object>();
        }

        public override UserControl Load()
        {
          
            return new ViewSystemLog(Nav);
        }

    }

}
