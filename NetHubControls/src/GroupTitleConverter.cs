using System;
using System.Globalization;
using C1.WPF.DataGrid;
using LocalResources;
using System.Windows.Data;

namespace NetHubControls
{
	/// <summary>
	/// Builds a group header by prefixing the localized account label, e.g. "rover1" becomes
	/// "&lt;AccountString&gt;: rover1"; a null value leaves nothing after the colon.
	/// </summary>
	public class GroupTitleConverter : IValueConverter
	{
		public GroupTitleConverter(C1DataGrid dataGrid)
		{
			DataGrid = dataGrid;
		}

		public C1DataGrid DataGrid { get; set; }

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
			return string.Format("{0}: {1}", LocalResources.Properties.Resources.AccountString,
				value);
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
			// Returns the header text unchanged; the label prefix is not stripped.
			return value;
		}

		#endregion
	}
}
