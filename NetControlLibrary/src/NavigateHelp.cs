/*
 * Help node for the navigation tree. Its constructor sets the localized title and builds one
 * ViewIntro wrapped in ViewIntro2, and Load returns that same instance on every call.
 */
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents a Help
    /// </summary>
    public class NavigateHelp : NavigateItemBase
    {
        private readonly ViewIntro2 _control;

        public NavigateHelp(NavigateParams nav) : base(nav)
        {
            Title = Resources.HelpString;
            _control = new ViewIntro2(new ViewIntro(nav));
        }

        public override System.Windows.Controls.UserControl Load()
        {
            return _control;
        }
    }
}
