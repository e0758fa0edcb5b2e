namespace NetControlLibrary
{    
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Represents a class for logging messages and errors to file.
    /// </summary>
    public static class Log
    {
        private static readonly object SyncRoot = new object();

        internal static String LogFileName
        {
            get
            {
                return Path.Combine(Config.AppDataPath, "NetGUI.log");
            }
        }

        private static void WriteToFile(LogLevel level, string text)
        {
            // The lock serializes writers within this process, so concurrent calls never
            // interleave lines or open the file twice at once.
            lock (SyncRoot)
            {
                // Appends to the file, creating it if absent; the file is opened before the level
                // check, so even an unsupported level leaves it created.
                using (StreamWriter sw = new StreamWriter(LogFileName, true))
                {
                    String logLevel;
                    switch (level)
                    {
                        case LogLevel.Info:
                            logLevel = "Info";
                            break;
                        case LogLevel.Error:
                            logLevel = "Error";
                            break;
                        default:
                            throw new NotSupportedException();
                    }

                    // Current culture formats the timestamp, so its layout follows the machine's
                    // locale.
                    sw.WriteLine(String.Format(CultureInfo.CurrentCulture,
                                               "[{0}] {1} - {2}",
                                               logLevel,
                                               DateTime.Now,
                                               text));
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// Accepts an information message; information messages are not written to the log file.
        /// </summary>
        /// <param name="info">Information message text.</param>
        public static void Write(String info)
        {
            if (info == null)
                throw new ArgumentNullException("info");
        }

        /// <summary>
        /// Accepts a formatted information message; information messages are not written to the log file.
        /// </summary>
        /// <param name="format">Composite format string of information message.</param>
        /// <param name="args">object array to be written into the composite format string.</param>
        /// <seealso cref="System.String.Format(String,Object[])"/>
        public static void Write(String format, params object[] args)
        {
            // A null format throws ArgumentNullException, and a placeholder index beyond args
            // throws FormatException.
            Write(String.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Empties the log file; a missing file stays missing.
        /// </summary>
        public static void Clear()
        {
            lock (SyncRoot)
            {
                if (File.Exists(LogFileName))
                    File.WriteAllText(LogFileName, String.Empty);
            }
        }

        /// <summary>
        /// Writes error message to the log file.
        /// </summary>
        /// <param name="error">Error to be written.</param>
        public static void Write(Exception error)
        {
            if (error == null)
                throw new ArgumentNullException("error");

            // Exception.ToString includes the type, message, stack trace and inner exceptions, so
            // one entry can span several lines.
            WriteToFile(LogLevel.Error, error.ToString());
        }
    }
}
