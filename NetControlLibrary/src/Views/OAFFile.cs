/*
 * Element of a returned OAF file that holds a single element named root, of type OAFRoot.
 */
using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    public class OAFFile
    {
        [XmlElement(Order = 0)]
        public OAFRoot root { get; set; }
    }
}
