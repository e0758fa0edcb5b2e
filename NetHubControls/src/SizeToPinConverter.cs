using System;
using System.Globalization;
using System.Windows;

namespace NetHubControls
{
	public class SizeToPinConverter : System.Windows.Data.IValueConverter
	{
		#region Implementation of IValueConverter

		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		/// <param name="value">The value produced by the binding source.</param><param name="targetType">The type of the binding target property.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Puts the pin anchor at the centre of a square of the given size, e.g. 20 gives
			// Point(10, 10). The value must be a boxed double; an int or null throws.
			return new Point((double)value / 2, (double)value / 2);
		}

		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		/// <param name="value">The value that is produced by the binding target.</param><param name="targetType">The type to convert to.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only; bindings must not write back through this converter.
			throw new NotSupportedException();
		}

		#endregion
	}
}
