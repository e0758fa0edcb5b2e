using System;
using System.Collections.Generic;
using BraleTra.ServiceTypes;

namespace BraleTra.Core
{
    /// <summary>
    /// The hub's system log: what the hub did and what went wrong, the level as its author.
    /// </summary>
    public static class SystemLog
    {
        private static readonly List<LogRecord> Records = new List<LogRecord>();

        public static void Write(LogRecordType type, string message)
        {
            var now = DateTime.Now;
            lock (Records) Records.Add(new LogRecord { uuid = UUID.Random(), AuthorName = type.ToString(), Data = message, CreateTime = now, ModifTime = now });
        }

        public static LogRecord[] List()
        {
            lock (Records) return Records.ToArray();
        }

        public static void Clear()
        {
            lock (Records) Records.Clear();
        }
    }
}
