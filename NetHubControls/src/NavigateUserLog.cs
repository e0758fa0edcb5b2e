/*
 * Navigation node for user logs with an empty child list. A new user log view is made on every
 * Load rather than kept.
 */
using System.Collections.Generic;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateUserLog : NavigateItemBase
    {
        public NavigateUserLog(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.UserLogsString;
            
            Items = new List<object>();
        }

        public override UserControl Load()
        {
            return new ViewUserLog(Nav);
        }

    }

}
