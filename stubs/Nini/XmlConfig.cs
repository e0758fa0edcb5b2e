// Stand-in for the configuration library Nini: a section of an XmlConfigSource. Values are kept
// as text (numbers and booleans in the invariant culture); a key that is not there reads as
// null, 0 or false. With AutoSave on, each Set rewrites the source's file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Nini.Config
{
    internal class XmlConfig : IConfig
    {
        private readonly XmlConfigSource _source;
        private readonly List<KeyValuePair<string, string>> _values = new List<KeyValuePair<string, string>>();

        internal XmlConfig(XmlConfigSource source, string name)
        {
            _source = source;
            Name = name;
        }

        public string Name { get; private set; }

        public string GetString(string key)
        {
            int index = IndexOf(key);
            return index < 0 ? null : _values[index].Value;
        }

        public int GetInt(string key)
        {
            var text = GetString(key);
            return text == null ? 0 : int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public bool GetBoolean(string key)
        {
            var text = GetString(key);
            return text != null && bool.Parse(text);
        }

        public string[] GetKeys()
        {
            return _values.Select(v => v.Key).ToArray();
        }

        public void Set(string key, object value)
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            int index = IndexOf(key);
            if (index < 0)
                _values.Add(new KeyValuePair<string, string>(key, text));
            else
                _values[index] = new KeyValuePair<string, string>(key, text);
            _source.Changed();
        }

        internal IEnumerable<KeyValuePair<string, string>> Values
        {
            get { return _values; }
        }

        // Sets a value read from the file, without saving.
        internal void Load(string key, string value)
        {
            _values.Add(new KeyValuePair<string, string>(key, value));
        }

        private int IndexOf(string key)
        {
            return _values.FindIndex(v => v.Key == key);
        }
    }
}
