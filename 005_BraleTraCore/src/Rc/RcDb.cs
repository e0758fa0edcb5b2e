using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Rc
{
    /// <summary>
    /// The settings the hub keeps for each receiver, by the receiver's uuid and the settings'
    /// kind. A receiver with none saved gets the defaults.
    /// </summary>
    public static class RcDb
    {
        private static readonly Dictionary<Type, Dictionary<UUID, object>> Settings = new Dictionary<Type, Dictionary<UUID, object>>();

        public static T Load<T>(UUID receiver) where T : new()
        {
            object settings;
            lock (Settings) return Table<T>().TryGetValue(receiver, out settings) ? (T)settings : new T();
        }

        public static void Save<T>(UUID receiver, T settings)
        {
            lock (Settings) Table<T>()[receiver] = settings;
        }

        public static KeyValuePair<UUID, T>[] All<T>()
        {
            lock (Settings) return Table<T>().Select(pair => new KeyValuePair<UUID, T>(pair.Key, (T)pair.Value)).ToArray();
        }

        public static void Delete(UUID receiver)
        {
            lock (Settings)
                foreach (var table in Settings.Values) table.Remove(receiver);
        }

        /// <summary>
        /// The user settings of every receiver the hub keeps settings for.
        /// </summary>
        public static RcUserSettings[] RcSettingsGet()
        {
            return All<RcUserSettings>().Select(pair => pair.Value).ToArray();
        }

        private static Dictionary<UUID, object> Table<T>()
        {
            Dictionary<UUID, object> table;
            if (!Settings.TryGetValue(typeof(T), out table)) Settings[typeof(T)] = table = new Dictionary<UUID, object>();
            return table;
        }
    }
}
