/*
 * Maps a TelnerenFileState to a WPF Visibility so that a progress indicator appears only during
 * three file-processing states; ConvertBack returns null, so the binding carries nothing back to
 * the source.
 */
using System;
using System.Windows.Data;
using BraleTra.ServiceTypes;

namespace AuxControls
{
  public class FileStateToProgressVisibilityConvertor : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter,
      System.Globalization.CultureInfo culture)
    {
      // The value is parsed from its text, so any value whose name matches a TelnerenFileState
      // member is accepted.
      var fileState = ((TelnerenFileState)
        Enum.Parse(typeof(TelnerenFileState), value.ToString()));
      // The three listed states return Visible, and every other state falls through to Hidden.
      switch (fileState)
      {
        case TelnerenFileState.MackingAssemblyFilelist:
          return System.Windows.Visibility.Visible;
        case TelnerenFileState.VerifyingAssemblyFileHashes:
          return System.Windows.Visibility.Visible;
        case TelnerenFileState.UpdatingMainAssembly:
          return System.Windows.Visibility.Visible;
        // Hidden keeps the indicator's layout space reserved while it is invisible, unlike
        // Collapsed.
        default:
          return System.Windows.Visibility.Hidden;

      }
    }

    public object ConvertBack(object value, Type targetType, object parameter,
      System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
