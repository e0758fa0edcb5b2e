/*
 * Converts objects to and from XML strings with XmlSerializer, and routes any type named
 * Dictionary`2 through a separate format for string-to-string dictionaries. That format is one
 * Properties element whose children are named after the keys, with each value held in a Value
 * attribute. The public string methods build or parse an XmlDocument and hand it to the private
 * helpers.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Class with utilities for conversion
    /// </summary>
    public static class XmlUtilities
    {
        public static object GetObjectFromXml(Type type, string xmlString)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (String.IsNullOrEmpty(xmlString))
            {
                return null;
            }

            // The check compares only the generic type name, so every two-argument Dictionary is
            // read back as a string-to-string dictionary.
            if (type.Name == "Dictionary`2")
            {
                return DeserializeDictionaryFromXmlString(xmlString);
            }

            var serializer = new XmlSerializer(type);
            TextReader reader = new StringReader(xmlString);
            return serializer.Deserialize(reader);
        }

        public static string ObjectToXml(Type type, object obj)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            if (type.Name == "Dictionary`2")
            {
                // The as cast turns a dictionary with other type arguments into null, which then
                // fails when SerializeDictionaryToXml enumerates it.
                return SerializeDictionaryToXmlString(obj as Dictionary<string, string>);
            }

            var serializer = new XmlSerializer(type);
            var sb = new StringBuilder();
            var writer = new StringWriter(sb, CultureInfo.InvariantCulture);
            serializer.Serialize(writer, obj);
            // StringWriter writes straight into sb, so the text is complete once Serialize
            // returns, and closing the writer does not discard it.
            writer.Close();
            return sb.ToString();
        }

        public static string ObjectToXmlWithRoot(Type type, object obj, String root)
        {
            var sb = new StringBuilder();
            TextWriter writer = new StringWriter(sb, CultureInfo.InvariantCulture);
            // The given name replaces the root element name that the serializer would otherwise
            // use for the type.
            var rootAttr = new XmlRootAttribute(root);

            var serializer = new XmlSerializer(type, rootAttr);
            var xmlWriter = new XmlTextWriter(writer);

            serializer.Serialize(xmlWriter, obj);

            return sb.ToString();
        }
        #region for dictionary
        /// <summary>
        /// Serialize collection of key-value pairs to string
        /// </summary>
        /// <param name="propertiesDictionary"></param>
        public static string SerializeDictionaryToXmlString(Dictionary<string, string> propertiesDictionary)
        {
            var xmlDoc = SerializeDictionaryToXml(propertiesDictionary);
            var node = xmlDoc as XmlNode;
            if (node==null)
            {
                return string.Empty;
            }

            // The InnerXml of the document is the Properties element itself; for example, {A: 1}
            // gives <Properties><A Value="1" /></Properties>.
            return node.InnerXml;
        }

        /// <summary>
        /// Serialize collection of key-value pairs to XML representation
        /// </summary>
        /// <param name="propertiesDictionary"></param>
        private static IXPathNavigable SerializeDictionaryToXml(Dictionary<string, string> propertiesDictionary)
        {
            var xmlDoc = new XmlDocument();
            var root = xmlDoc.CreateElement("Properties");
            foreach (var pair in propertiesDictionary)
            {
                // Each key becomes an element name, so a key that is not a valid XML name makes
                // CreateElement throw.
                var element = xmlDoc.CreateElement(pair.Key);
                var attr = xmlDoc.CreateAttribute("Value");
                attr.Value = pair.Value;
                element.Attributes.Append(attr);
                root.AppendChild(element);
            }
            xmlDoc.AppendChild(root);

            return xmlDoc;
        }

        /// <summary>
        /// Deserialize from XML string as collection of key-value pairs
        /// </summary>
        /// <param name="xmlPropertiesString"></param>
        public static Dictionary<string, string> DeserializeDictionaryFromXmlString(string xmlPropertiesString)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver set, external DTDs or entities referenced by the text are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlPropertiesString);

            return DeserializeDictionaryFromXml(xmlDoc);
        }

        /// <summary>
        /// Deserialize from XML representation as collection of key-value pairs
        /// </summary>
        /// <param name="xml"></param>
        private static Dictionary<string, string> DeserializeDictionaryFromXml(IXPathNavigable xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            var rootNode = (XmlNode)xml;
            // FirstChild is expected to be the Properties element, so a declaration or comment
            // placed before it would be read instead. Repeated element names make ToDictionary
            // throw, and an element without a Value attribute throws when its Value is read.
            return rootNode.FirstChild.ChildNodes.Cast<XmlNode>().ToDictionary(node => node.Name, node =>
                {
                    if (node.Attributes != null) return node.Attributes["Value"].Value;
                    return null;
                });
        }
        #endregion
    }
}
