/*
 * Appends one timestamped line per call to a log file in the application data folder, one writer
 * at a time; a write that fails with an IO or access error is dropped rather than thrown to the
 * caller.
 */
using System;
using System.Globalization;
using System.IO;

namespace BraleTra
{
    /// <summary>
    /// The hub's log file, BraleTra.log in the application data folder.
    /// </summary>
    public static class Log
    {
        private static readonly object Locker = new object();

        public static string LogFileName
        {
            get { return Path.Combine(Config.AppDataPath, "BraleTra.log"); }
        }

        public static void Write(string message)
        {
            // Serializes writers so lines from concurrent threads do not fail on a file sharing
            // conflict or interleave.
            lock (Locker)
            {
                try
                {
                    // Creating the folder first lets the first write succeed when it does not
                    // exist yet.
                    Directory.CreateDirectory(Config.AppDataPath);
                    File.AppendAllText(LogFileName, string.Format(CultureInfo.InvariantCulture, "{0:u} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public static void Write(Exception ex)
        {
            // ToString gives the exception type, message and stack trace, including inner
            // exceptions.
            Write(ex.ToString());
        }
    }
}
