using System;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core
{
    /// <summary>
    /// The hub's system log: what the hub did and what went wrong, the level as its author. Kept
    /// in the database's SystemLog table; the notifications mail its records out.
    /// </summary>
    public static class SystemLog
    {
        private static readonly Store<LogRecord> Records = new Store<LogRecord>(r => r.uuid, Resources.EditRecordError, "SystemLog");

        public static void Load()
        {
            Records.Load();
        }

        public static void Write(LogRecordType type, string message)
        {
            var now = DateTime.Now;
            var record = new LogRecord { uuid = UUID.Random(), AuthorName = type.ToString(), Data = message, CreateTime = now, ModifTime = now };
            Records.Add(record);
            Mailer.Notify(type, record);
        }

        public static LogRecord[] List()
        {
            return Records.List();
        }

        public static void Clear()
        {
            Records.Clear();
        }
    }
}
