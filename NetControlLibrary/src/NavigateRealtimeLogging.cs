using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents realtime logging of a specific receiver
    /// </summary>
    public class NavigateRealtimeLogging : NavigateItemBase
    {
        public NavigateRealtimeLogging(NavigateParams nav) : base(nav)
        {
            Title = Resources.RealtimeLogging;
        }       
        
        private ViewRealtimeLogging _control;
        /// <summary>
        /// Created on the first load and then reused, so the logging view keeps its state while
        /// other nodes are shown.
        /// </summary>
        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new ViewRealtimeLogging(Nav));
        }
    }
}
