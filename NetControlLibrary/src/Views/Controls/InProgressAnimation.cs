/*
 * User control with a single bool IsProgress dependency property, so a caller can bind or style
 * the busy state shown by the XAML animation.
 */
#pragma warning disable 108
#pragma warning disable 1591
using System.Windows;
using System.Windows.Controls;

namespace NetControlLibrary.Views.Controls
{
  /// <summary>
  /// Interaction logic for InProgress.xaml
  /// </summary>
  public partial  class InProgressAnimation : UserControl
  {
    #region Fields

    public static readonly DependencyProperty IsProgressProperty =
        DependencyProperty.Register("IsProgress", typeof (bool), typeof (InProgressAnimation),
                                    new UIPropertyMetadata(null));

    #endregion


    #region Public Properties

    /// <summary>
    /// The wrapper reads and writes through the dependency property system, so values set by a
    /// binding or style are the ones returned here.
    /// </summary>
    public bool IsProgress
    {
      get { return (bool) GetValue(IsProgressProperty); }
      set { SetValue(IsProgressProperty, value); }
    }

    #endregion


    #region Constructors

    public InProgressAnimation()
    {
      InitializeComponent();
    }

    #endregion
  }
}
#pragma warning restore 108
#pragma warning restore 1591
