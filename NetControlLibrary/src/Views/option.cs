using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// One option line of an options file, "%NAME%set,codedopt,...".
    /// </summary>
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    public class option
    {
        [XmlElement(Order = 0)]
        public string data { get; set; }
    }
}
