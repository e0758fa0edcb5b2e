/*
 * Node for manual receiver commands, titled from resources. Load builds a ViewReceiverManualMode
 * from Nav on the first call and reuses that view afterwards.
 */
using BraleTra.ServiceTypes;
using NetControlLibrary.Core;
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    public class NavigateReceiverManualMode : NavigateItemBase
    {
        public NavigateReceiverManualMode(NavigateParams nav)
            : base(nav)
        {
            Title = Resources.GreisCommandsString;
        }

        private ViewReceiverManualMode _control;

        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new ViewReceiverManualMode(Nav));
        }
    }
}
