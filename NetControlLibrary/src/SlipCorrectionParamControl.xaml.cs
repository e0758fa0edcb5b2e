/*
 * Code-behind for IntOptionControl that raises OptionChanged with empty EventArgs whenever the
 * numeric box value changes, without passing the new value.
 */
#pragma warning disable 108
using System;

namespace NetControlLibrary
{
  /// <summary>
  /// Interaction logic for IntOptionControl.xaml
  /// </summary>
  public partial class IntOptionControl
  {
    public event EventHandler OptionChanged;

    public IntOptionControl()
    {
      InitializeComponent();
    }

    private void C1NumericBoxValueChanged(object sender, C1.WPF.PropertyChangedEventArgs<double> e)
    {
      if (OptionChanged != null)
      {
        OptionChanged(this, new EventArgs());
      }
    }

  }
}
