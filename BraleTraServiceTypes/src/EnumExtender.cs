using System;
using System.ComponentModel;
using System.Linq;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    ///     Helper for enums
    /// </summary>
    public static class EnumExtender
    {
        /// <summary>
        ///     Gets the localized description.
        /// </summary>
        /// <param name="enum">The enum.</param>
        public static string GetLocalizedDescription(this Enum @enum)
        {
            // A null value yields null rather than an empty label.
            if (@enum == null) return null;

            var str = @enum.ToString();
            // GetField returns null when the value is not a single named member, such as combined
            // flags ("A, B") or an undefined number ("5"), so the ToString text is shown as is.
            var field = @enum.GetType().GetField(str);
            if (field == null) return str;
            var enumDescriptionAttributes =
                (DescriptionAttribute[])field.GetCustomAttributes(typeof (DescriptionAttribute),
                    false);
            if (!enumDescriptionAttributes.Any()) return str;
            return enumDescriptionAttributes[0].Description;
        }

        /// <summary>
        ///     Determines whether the localized description matches the given string.
        /// </summary>
        /// <param name="enum">The enum.</param>
        /// <param name="localString">The local string</param>
        public static bool GetValueByLocalizedDescription(this Enum @enum, string localString)
        {
            if (localString == null) return false;

            var str = @enum.ToString();
            var field = @enum.GetType().GetField(str);
            if (field == null) return false;
            var enumDescriptionAttributes =
                (DescriptionAttribute[])field.GetCustomAttributes(typeof (DescriptionAttribute),
                    false);
            // The comparison is exact and case-sensitive, and a member without a description never
            // matches, even when its name equals the given text.
            return enumDescriptionAttributes.Any() && enumDescriptionAttributes[0].Description == localString;
        }
    }
}
