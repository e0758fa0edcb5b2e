/*
 * Parameters node for a receiver, with a view that is created once and reused. NavigateToParams
 * selects the node and, when the view exists, opens a tab and a group in it.
 */
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using NetControlLibrary.Core;
using NetControlLibrary.Parameters;
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents a Parameters in a specific receiver
    /// </summary>
    public class NavigateReceiverParameters : NavigateItemBase
    {
        public NavigateReceiverParameters(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.ParametersString;
        }

        private ViewReceiverParameters _control;

        public override System.Windows.Controls.UserControl Load()
        {
            if (_control == null)
            {
                _control = new ViewReceiverParameters(Nav);
            }
            // Runs on every load, not only the first, so the reused view is initialized again each
            // time.
            _control.Initialize();
            return _control;
        }

        public void NavigateToParams(string tab, string group)
        {
            IsSelected = true;
            // Before the first Load there is no view, so only the selection is made.
            if (_control == null) return;
            _control.SelectTab(tab);
            _control.ExpandGroup(group);
        }

    }
}
