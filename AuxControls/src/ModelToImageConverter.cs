/*
 * Turns a product-name string into a relative image path. It picks the longest known prefix of the
 * upper-cased, trimmed name, or UNKNOWN.png when none matches. The path prefix comes from the
 * converter parameter when given. Any exception yields an empty string. The conversion is one-way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace AuxControls
{
    public class ModelToImageConverter : IValueConverter
    {
        /// <summary>
        /// Known name prefixes. Several are prefixes of others, such as TR_G3 and TR_G3T, so
        /// matching must prefer the longest.
        /// </summary>
        private readonly List<string> _list = new List<string>
        {
            "ALPHA",
            "DELTA",
            "DUO_G2",
            "DUO_G2D",
            "DUO_G3D",
            "GISMORE",
            "JLINK",
            "QUA_G3D",
            "SIGMA",
            "TRE_G2T",
            "TRE_G3T",
            "TRE_G3TAJ",
            "TR_G2",
            "TR_G2T",
            "TR_G3",
            "TR_G3T",
            "TRIUMPH1",
            "TRIUMPH2",
            "TRIUMPH4",
            "HE_GGD",
            "TR_VS",
            "TYRANT",
            "TR_NT",
            "TR_LS",
            "TRE_3",
            "TRIUMPH_1M",
            "OMEGA"
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var path = @"Images/Receivers/";
                if ((parameter != null) && !String.IsNullOrEmpty(parameter.ToString()))
                {
                    // The parameter is used verbatim and concatenated, so it must end with its own
                    // separator.
                    path = parameter.ToString();
                }

                if (value != null)
                {
                    // A non-string value makes this cast throw, and the catch below then returns
                    // an empty string.
                    var productName = ((string)value).ToUpper().Trim();
                    // The loop returns on its first item, the longest match. Example: "tr_g3t 5"
                    // becomes "TR_G3T 5", which matches TR_G2? no, TR_G3 and TR_G3T, so the result
                    // is "Images/Receivers/TR_G3T.png".
                    foreach (var s in _list.Where(s => productName.StartsWith(s)).OrderByDescending(s => s.Length))
                    {
                        return path + s + ".png";
                    }
                }
                return path + "UNKNOWN.png";
            }
            catch(Exception)
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
