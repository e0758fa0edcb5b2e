using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace NetControlLibrary.Views.Connections
{
    /// <summary>
    /// The CAN message ids of a CAN connection travel in one connection property as XML text: an
    /// ArrayOfCanIdContent with one CanIdContent (InId, InCount, OutId, OutCount) per row.
    /// </summary>
    public static class CanXmlUtilities
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(CanIdContent[]));

        public class CanIdContent
        {
            public string InId { get; set; }
            public string InCount { get; set; }
            public string OutId { get; set; }
            public string OutCount { get; set; }
        }

        public static string SerializeToXmlString(CanIdContent[] ids)
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, ids);
                return writer.ToString();
            }
        }

        /// <summary>
        /// An empty or missing text gives an empty list.
        /// </summary>
        public static List<CanIdContent> DeserializePropertiesFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return new List<CanIdContent>();

            using (var reader = new StringReader(xml))
            {
                return ((CanIdContent[])Serializer.Deserialize(reader)).ToList();
            }
        }
    }
}
