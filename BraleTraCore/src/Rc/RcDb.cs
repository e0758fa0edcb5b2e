using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// The settings the hub keeps for each receiver, by the receiver's uuid and the settings'
    /// kind, in the database's RcSettings table. A receiver with none saved gets the defaults.
    /// </summary>
    public static class RcDb
    {
        private static readonly Dictionary<Type, Dictionary<UUID, object>> Settings = new Dictionary<Type, Dictionary<UUID, object>>();

        /// <summary>
        /// Takes the settings anew from the hub's database.
        /// </summary>
        public static void Load()
        {
            lock (Settings)
            {
                Settings.Clear();
                Db.Execute("CREATE TABLE IF NOT EXISTS RcSettings (Receiver TEXT NOT NULL, Type TEXT NOT NULL, Data TEXT NOT NULL, PRIMARY KEY (Receiver, Type))");
                foreach (var row in Db.Query("SELECT Receiver, Type, Data FROM RcSettings"))
                {
                    var settings = Db.Deserialize((string)row[1], (string)row[2]);
                    Table(settings.GetType())[UUID.Parse((string)row[0])] = settings;
                }
            }
        }

        public static T Load<T>(UUID receiver) where T : new()
        {
            object settings;
            lock (Settings) return Table(typeof(T)).TryGetValue(receiver, out settings) ? (T)settings : new T();
        }

        public static void Save<T>(UUID receiver, T settings)
        {
            lock (Settings)
            {
                Db.Execute("INSERT OR REPLACE INTO RcSettings (Receiver, Type, Data) VALUES ($0, $1, $2)", receiver.ToString(), Db.TypeName(settings), Db.Serialize(settings));
                Table(typeof(T))[receiver] = settings;
            }
        }

        public static KeyValuePair<UUID, T>[] All<T>()
        {
            lock (Settings) return Table(typeof(T)).Select(pair => new KeyValuePair<UUID, T>(pair.Key, (T)pair.Value)).ToArray();
        }

        public static void Delete(UUID receiver)
        {
            lock (Settings)
            {
                Db.Execute("DELETE FROM RcSettings WHERE Receiver = $0", receiver.ToString());
                foreach (var table in Settings.Values) table.Remove(receiver);
            }
        }

        /// <summary>
        /// The user settings of every receiver the hub keeps settings for.
        /// </summary>
        public static RcUserSettings[] RcSettingsGet()
        {
            return All<RcUserSettings>().Select(pair => pair.Value).ToArray();
        }

        private static Dictionary<UUID, object> Table(Type type)
        {
            Dictionary<UUID, object> table;
            if (!Settings.TryGetValue(type, out table)) Settings[type] = table = new Dictionary<UUID, object>();
            return table;
        }
    }
}
