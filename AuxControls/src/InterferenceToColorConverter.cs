/*
 * Maps a numeric value to a color string for binding. It returns the string form of a WPF brush,
 * not the brush itself. It is one-way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace AuxControls
{
    public class InterferenceToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or exactly zero gives transparent. Any other value must be a boxed double, or
            // the unboxing casts throw.
            if ((value == null) || (Math.Abs((double)value - 0) < Double.Epsilon))
            {
                return Brushes.Transparent.ToString();
            }

            // Bounds are strict, checked from high to low. For example, 12 gives LightCoral, 4
            // gives LimeGreen, and a negative value falls through to LightGray.
            if ((double)value > 12)
            {
                return Brushes.Red.ToString();
            }

            if ((double)value > 8)
            {
                return Brushes.LightCoral.ToString();
            }

            if ((double)value > 4)
            {
                return Brushes.Orange.ToString();
            }

            if ((double)value > 0)
            {
                return Brushes.LimeGreen.ToString();
            }

            return Brushes.LightGray.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
