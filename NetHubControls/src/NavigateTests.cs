/*
 * Navigation node for automatic spectrum tests under a fixed title. It builds its tests view once
 * on the first Load and returns that view after.
 */
using System.Windows;
using NetHubControls.Views;
using LocalResources.Properties;
using NetControlLibrary;
using System.Windows.Controls;

namespace NetHubControls
{
    public class NavigateTests : NavigateItemBase
    {
        private ViewTests _control;

        public NavigateTests(NavigateParams nav) : base(nav)
        {
            Title = "Auto Spectrums";
        }

        public override UserControl Load()
        {
            return _control ?? (_control = new ViewTests(Nav));
        }
    }

}
