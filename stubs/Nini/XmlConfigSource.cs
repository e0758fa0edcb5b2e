// Stand-in for the configuration library Nini: configuration sections kept in an XML file of
// this stand-in's own layout:
//   <Nini><Section Name="..."><Key Name="..." Value="..." /></Section></Nini>
// It reads the file when it is created with a path and writes it on Save, or on every change
// when AutoSave is on.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Nini.Config
{
    public class XmlConfigSource : IConfigSource
    {
        private string _path;

        public XmlConfigSource()
        {
            Configs = new ConfigCollection(this);
        }

        public XmlConfigSource(string path) : this()
        {
            _path = path;
            foreach (var section in XDocument.Load(path).Root.Elements("Section"))
            {
                var config = new XmlConfig(this, (string)section.Attribute("Name"));
                foreach (var key in section.Elements("Key"))
                    config.Load((string)key.Attribute("Name"), (string)key.Attribute("Value"));
                Configs.AddLoaded(config);
            }
        }

        public ConfigCollection Configs { get; private set; }

        public bool AutoSave { get; set; }

        public void Save()
        {
            if (_path == null)
                throw new InvalidOperationException("The source has no file to save to.");
            var root = new XElement("Nini", Configs.All.Cast<XmlConfig>().Select(c =>
                new XElement("Section", new XAttribute("Name", c.Name), c.Values.Select(v =>
                    new XElement("Key", new XAttribute("Name", v.Key), new XAttribute("Value", v.Value ?? string.Empty))))));
            lock (this)
                new XDocument(root).Save(_path);
        }

        public void Save(string path)
        {
            _path = path;
            Save();
        }

        internal void Changed()
        {
            if (AutoSave && _path != null)
                Save();
        }
    }
}
