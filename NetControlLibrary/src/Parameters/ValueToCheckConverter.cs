using System;
using System.Globalization;
using System.Windows.Data;

namespace NetControlLibrary.Parameters
{
    /// <summary>
    /// Конвертирует в bool - состояние CheckBox-a
    /// В зависимости от значения value = y or n
    /// </summary>
    public class ValueToCheckConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Only exactly "y" checks the box; "Y", "n", null and anything else leave it unchecked. A
        /// non-string value throws.
        /// </summary>
        public Object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = (string)value;
            return val == "y";
        }

        /// <summary>
        /// Writes "y" or "n"; a null or non-bool value throws.
        /// </summary>
        public Object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = (bool)value;
            
            if (!val)
                return "n";
            return "y";
        }
    }
}
