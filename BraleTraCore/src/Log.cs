using System;

namespace BraleTra.Core
{
    /// <summary>
    /// Log of the hub's core; writes to the hub's log file.
    /// </summary>
    public static class Log
    {
        public static void Write(Exception ex)
        {
            BraleTra.Log.Write(ex);
        }
    }
}
