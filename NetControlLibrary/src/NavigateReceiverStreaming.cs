/*
 * Streaming node. Load builds a new ViewReceiverStreaming on every call, so no view is kept
 * between loads.
 */
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    public class NavigateReceiverStreaming : NavigateItemBase
    {
        public NavigateReceiverStreaming(NavigateParams nav) : base(nav)
        {
            Title = Resources.StreamingString;
        }

        public override System.Windows.Controls.UserControl Load()
        {
            return new ViewReceiverStreaming(Nav);
        }
    }
}
