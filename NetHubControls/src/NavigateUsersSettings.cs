/*
 * Navigation node for user settings that holds a title and an icon path. Every Load builds a new
 * users settings view, so none is cached.
 */
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;
using NetHubControls.Views;

namespace NetHubControls
{
    public class NavigateUsersSettings : NavigateItemBase
    {
        
        public NavigateUsersSettings(NavigateParams nav) : base(nav)
        {
            Title = Resources.UsersString;
            Image = @"Images/icon_users.png";
        }

        public string Image
        {
            get;
            set;
        }

        public override UserControl Load()
        {
            return new ViewSettingsUsers(Nav);
        }

    }
}
