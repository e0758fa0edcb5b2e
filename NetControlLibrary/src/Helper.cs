/*
 * Two static helpers. One lists the names of an enum type's members. The other builds a one-line,
 * readable description of a connection from its channel type and its property dictionary. If
 * reading any property fails, that description falls back to the channel type followed by all
 * property values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
    public static class Helper
    {
        /// <summary>
        /// For an enum type the public static fields are exactly its named members, so each name
        /// appears once, including names that share a value.
        /// </summary>
        public static List<String> EnumToString(Type enumType)
        {
            var members = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            return members.Select(field => field.Name).ToList();
        }

        // full info
        public static string GetConnectionInfo(ConnectionSet set)
        {
            // Every property read is inside this try, so an exception from any branch (for example
            // a null UsbReceiverId) is logged and answered by the catch instead of reaching the
            // caller.
            try
            {
                string info = string.Empty;

                // A channel type not handled below leaves info empty, so the result is just the
                // channel type and a trailing space.
                switch (set.ChannelType)
                {
                    case ConnectionChannelType.Remote:
                        info = set.Properties["Info"];
                        break;
                    case ConnectionChannelType.CAN:
                        info = string.Format(CultureInfo.CurrentUICulture, "{0}:{1}",
                            set.Properties[Constants.CanChannelNumberProperty], set.Properties[Constants.CanBaudRate]);
                        break;
                    case ConnectionChannelType.Serial:
                        info = string.Format(CultureInfo.CurrentUICulture, "{0}:{1}, {2}, {3}, {4}",
                            set.Properties[Constants.PortProperty],
                            set.Properties[Constants.BaudRateProperty],
                            set.Properties[Constants.DataBitsProperty],
                            set.Properties[Constants.StopBitsProperty],
                            set.Properties[Constants.RtsEnableProperty]);
                        break;
                    case ConnectionChannelType.TCP:
                        // The password is never printed: any non-empty value becomes "***" and an
                        // empty one becomes nothing, giving text like "TCP host:port, logical,
                        // ***, ssl".
                        info = string.Format(CultureInfo.CurrentUICulture, "{0}:{1}, {2}, {3}, {4}",
                            set.Properties[Constants.AddressProperty],
                            set.Properties[Constants.PortProperty],
                            set.Properties[Constants.LogicalPortProperty],
                            string.IsNullOrEmpty(set.Properties[Constants.PasswordProperty]) ? string.Empty : "***",
                            set.Properties[Constants.SslProperty]);
                        break;
                    case ConnectionChannelType.USB:
                        // Keeps only the text after the last backslash, e.g. "a\b\c" gives "c";
                        // with no backslash LastIndexOf returns -1, so +1 gives 0 and the whole id
                        // is kept.
                        info = string.Format(CultureInfo.CurrentUICulture, "{0}",
                                             set.Properties["UsbReceiverId"].Substring(
                                                 set.Properties["UsbReceiverId"].LastIndexOf('\\') + 1));
                        break;
                }

                return string.Format(CultureInfo.CurrentUICulture, "{0} {1}", set.ChannelType, info);
            }
            catch (Exception exception)
            {
                Log.Write(exception);
                // The fallback joins every property value with ", ", in the dictionary's
                // enumeration order, so something is still shown when a key or value expected
                // above is absent.
                return string.Format(
                    CultureInfo.CurrentUICulture, "{0} {1}", set.ChannelType, 
                    string.Join(", ", set.Properties.Values.ToArray()));
            }
        }
    }
}
