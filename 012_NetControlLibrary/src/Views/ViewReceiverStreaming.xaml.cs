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
            // The view has no content of its own; its XAML holds an empty grid.
            InitializeComponent();
        }
    }
}
