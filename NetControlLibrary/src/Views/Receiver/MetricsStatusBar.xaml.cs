/*
 * Code-behind for MetricsStatusBar that only loads the XAML layout.
 */
namespace NetControlLibrary.Views.Receiver
{
  public partial class MetricsStatusBar
  {
    public MetricsStatusBar()
    {
      InitializeComponent();
    }
  }
}
