/*
 * Passes every log call and the file name query straight to BraleTra.ServiceTypes.Log, so the
 * client writes to that log and its file.
 */
using System;

namespace NetClient
{
    /// <summary>
    /// The client's log: the same file as BraleTra.ServiceTypes.Log.
    /// </summary>
    public static class Log
    {
        public static string LogFileName
        {
            get { return BraleTra.ServiceTypes.Log.LogFileName; }
        }

        public static void Write(string message)
        {
            BraleTra.ServiceTypes.Log.Write(message);
        }

        /// <summary>
        /// Exceptions are passed on whole, not turned into text first.
        /// </summary>
        public static void Write(Exception exception)
        {
            BraleTra.ServiceTypes.Log.Write(exception);
        }
    }
}
