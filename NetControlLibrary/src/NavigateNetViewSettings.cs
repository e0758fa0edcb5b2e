/*
 * Connection-settings node titled from resources. Load creates a ViewNetViewSettings over the
 * client from Nav on the first call and returns that cached instance afterwards.
 */
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// The connection settings node
    /// </summary>
    public class NavigateNetViewSettings : NavigateItemBase
    {

        public NavigateNetViewSettings(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.ConnectionString;
        }

        private ViewNetViewSettings _control;

        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new ViewNetViewSettings(Nav.Client));
        }
    }
}
