/*
 * Navigation node for e-mail notifications with an empty child list. The notification view is
 * created on the first Load, and the same instance is returned afterwards.
 */
using System.Collections.Generic;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateNotifications : NavigateItemBase
    {
        private UserControl _control;

        public NavigateNotifications(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.EmailNotificationsString;
            Items = new List<object>();
        }

        public override UserControl Load()
        {
            return _control ?? (_control = new ViewNotification(Nav));
        }

    }

}
