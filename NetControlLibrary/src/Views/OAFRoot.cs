using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The options of an options file, element "root" of OAFFile.
    /// </summary>
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    public class OAFRoot
    {
        [XmlArray(Order = 0)]
        [XmlArrayItem("option")]
        public option[] options { get; set; }
    }
}
