using System.Windows.Controls;

namespace AuxControls
{
  /// <summary>
  /// Interaction logic for PointsAnimation.xaml
  /// </summary>
  public partial class PointsAnimation : UserControl
  {
    /// <summary>
    /// Hosts a "..." text whose opacity fades between 1 and 0.2 forever once loaded.
    /// </summary>
    public PointsAnimation()
    {
      InitializeComponent();
    }
  }
}
