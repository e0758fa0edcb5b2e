using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    /// <summary>
    /// The receiver the options are asked for: its id and serial number.
    /// </summary>
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    public class OAFService
    {
        [XmlElement(Order = 0)]
        public string machineid { get; set; }

        [XmlElement(Order = 1)]
        public string serialnumber { get; set; }
    }
}
