/*
 * Body of the download response; its XmlRoot name matches the message part, and it carries one
 * OAFFile element.
 */
using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    [XmlRoot("DownloadLatestOAFResponse", Namespace = OAFServiceInterfaceClient.Namespace)]
    public class DownloadLatestOAFResponseBODY
    {
        [XmlElement(Order = 0)]
        public OAFFile OAFFile { get; set; }
    }
}
