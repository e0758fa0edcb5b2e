/*
 * Appends time-stamped lines to one log file in the temporary folder, with one shared lock so that
 * writers within this process take turns.
 */
using System;
using System.Globalization;
using System.IO;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Appends messages and errors to a log file in the temporary folder.
    /// </summary>
    public static class Log
    {
        private static readonly object SyncRoot = new object();

        public static string LogFileName
        {
            get { return Path.Combine(Path.GetTempPath(), "BraleTra.log"); }
        }

        public static void Write(string message)
        {
            lock (SyncRoot)
            {
                // The "s" format writes the local time as sortable date and time without fractions
                // of a second; each message ends with its own newline.
                File.AppendAllText(LogFileName, string.Format(CultureInfo.InvariantCulture, "[{0:s}] {1}{2}",
                                                              DateTime.Now, message, Environment.NewLine));
            }
        }

        public static void Write(Exception exception)
        {
            Write(exception.ToString());
        }
    }
}
