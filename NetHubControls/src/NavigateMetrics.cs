/*
 * Navigation node for receiver metrics that builds its view once and reuses it. Its fixed title is
 * how the node is selected from elsewhere.
 */
using System.Windows;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateMetrics : NavigateItemBase
    {
        private ViewMetrics _control;

        public NavigateMetrics(NavigateParams nav) : base(nav)
        {
            Title = "Metrics";
        }

        public override UserControl Load()
        {
            return _control ?? (_control = new ViewMetrics(Nav));
        }
    }

}
