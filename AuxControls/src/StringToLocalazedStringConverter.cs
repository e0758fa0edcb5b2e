/*
 * One-way binding converter that uses the bound value's text as a key into the resources of a
 * loaded, culture-specific satellite assembly named LocalResources.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Data;

namespace AuxControls
{
    public class StringToLocalazedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // A null bound value converts to null.
                return null;
            }

            var resourceManagers =
                AppDomain.CurrentDomain.GetAssemblies()
                    .Select(assembly => new { assembly, assemblyName = assembly.GetName() })
                    .Where(
                        @t =>
                        @t.assemblyName.Name == "LocalResources" && !@t.assemblyName.CultureInfo.IsNeutralCulture)
                    .Select(t => new ResourceManager("LocalResources.Properties.Resources", t.assembly));

            // Only the first matching resource manager is used, and its lookup result is returned
            // even when the key is missing. With no such assembly loaded, the value passes through
            // unchanged.
            foreach (var resourceManager in resourceManagers)
            {
                return resourceManager.GetString(value.ToString());
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
