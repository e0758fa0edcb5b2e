/*
 * Converts enum values to localized descriptions for WPF bindings, and converts text back by
 * matching it against the members of the target enum.
 */
using System;
using System.Linq;
using System.Windows.Data;
using BraleTra.ServiceTypes;

namespace AuxControls
{
  public class EnumToLocalizedStringConvertor : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value == null ? value : (value as Enum).GetLocalizedDescription();
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return null;
      // A null target type returns the text unchanged, because there is no enum to match it
      // against.
      return targetType == null ? value : GetEnum(value.ToString(), targetType);
    }

    public static object GetEnum(string localString, Type @enum)
    {
      if (localString == null)
        throw new ArgumentNullException("localString");
      // Empty text yields string.Empty rather than an enum value; text that matches no member
      // yields null from FirstOrDefault.
      return string.IsNullOrEmpty(localString) ? string.Empty : Enum.GetValues(@enum).Cast<Enum>().FirstOrDefault(p => p.GetValueByLocalizedDescription(localString));
    }
  }
}
