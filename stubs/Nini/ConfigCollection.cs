// Stand-in for the configuration library Nini: the sections of a configuration source, by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nini.Config
{
    public class ConfigCollection
    {
        private readonly XmlConfigSource _source;
        private readonly List<IConfig> _configs = new List<IConfig>();

        internal ConfigCollection(XmlConfigSource source)
        {
            _source = source;
        }

        // The section of that name, or null.
        public IConfig this[string name]
        {
            get { return _configs.FirstOrDefault(c => c.Name == name); }
        }

        public int Count
        {
            get { return _configs.Count; }
        }

        public IConfig Add(string name)
        {
            if (this[name] != null)
                throw new ArgumentException("A section named " + name + " exists already.", "name");
            var config = new XmlConfig(_source, name);
            _configs.Add(config);
            _source.Changed();
            return config;
        }

        // Adds a section read from the file, without saving.
        internal void AddLoaded(IConfig config)
        {
            _configs.Add(config);
        }

        internal IEnumerable<IConfig> All
        {
            get { return _configs; }
        }
    }
}
