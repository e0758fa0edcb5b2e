/*
 * Files node for a receiver whose availability follows the receiver model. Availability is
 * computed at construction and again whenever the receiver raises PropertyChanged for StaticInfo.
 * An unavailable node keeps its place but shows the unavailable suffix in its title.
 */
using System.ComponentModel;
using BraleTra.ServiceTypes;
using NetClient;
using NetControlLibrary.Core;
using NetControlLibrary.Views;
using LocalResources.Properties;

namespace NetControlLibrary
{
    /// <summary>
    /// Navigation node class that represents a Files of the specific receiver
    /// </summary>
    public class NavigateReceiverFiles : NavigateItemBase
    {
        public NavigateReceiverFiles(NavigateParams nav) : base(nav)
        {
            Title = Resources.FilesString;
            Available = IsAvailable(nav.ReceiverInfo.StaticInfo);
            nav.ReceiverInfo.PropertyChanged += PropertyChangedHandler;
        }

        private ViewReceiverFiles _control; 

        public override System.Windows.Controls.UserControl Load()
        {
            return _control ?? (_control = new ViewReceiverFiles(Nav));
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var context = sender as ClientDataReceiver;
                // Reads the sender rather than the original parameters; other property names and
                // senders that are not receivers are ignored.
                if (e.PropertyName != "StaticInfo" || context == null) return;
                Available = IsAvailable(context.StaticInfo);
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed so they never reach the code that raised the
                // event.
                Log.Write(ex);
            }
        }

        private static bool IsAvailable(ReceiverStaticInfo staticInfo)
        {
            try
            {
                //Files are enabled for all receivers except NetRS and Net05
                return !staticInfo.IsModel(GnssModel.NetRS) &&
                       !staticInfo.IsModel(GnssModel.Net05);
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
            // Reached only after a logged exception, so a failed check counts as unavailable.
            return false;
        }
    }
}
