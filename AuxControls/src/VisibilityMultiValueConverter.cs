/*
 * Multi-value binding converter that shows an element when the logical AND of all bound booleans
 * equals the expected result given as a parameter string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace AuxControls
{
    public class VisibilityMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // With no parameter the expected result is false, so values true and false, which AND
            // to false, give Visible.
            var expectedResult = parameter != null && bool.Parse(parameter as string);

            var result = values.Aggregate(true, (current, v) => current && (bool) v);
            return  result == expectedResult ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
