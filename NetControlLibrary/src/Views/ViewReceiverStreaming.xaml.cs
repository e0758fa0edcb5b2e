using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// Interaction logic for ViewReceiverStreaming.xaml
    /// </summary>
    public partial class ViewReceiverStreaming : UserControl
    {
        public ViewReceiverStreaming(NavigateParams nav)
        {
            // The view has no content of its own: it shows the parameters editor on the tab of
            // the ports' outputs (PortOutput), where they are read, enabled (em) and disabled
            // (dm); the TCP output and its connections are on the editor's Network tab.
            InitializeComponent();
            var parameters = new Parameters.ViewReceiverParameters(nav);
            parameters.SelectTab("Outputs");
            host.Children.Add(parameters);
        }
    }
}
