using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
  /// <summary>
  /// Interaction logic for ReceiverControl.xaml
  /// </summary>
  public partial class ReceiverControl : UserControl
  {
    /// <summary>
    /// Holds only the TheImage element from its XAML; nothing here sets its source.
    /// </summary>
    public ReceiverControl()
    {
      InitializeComponent();
    }
  }
}
