/*
 * XML shape of the download request body: a single OAFService element in the service's namespace.
 */
using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    [XmlRoot(Namespace = OAFServiceInterfaceClient.Namespace)]
    public class DownloadLatestOAFRequest
    {
        [XmlElement(Order = 0)]
        public OAFService OAFService { get; set; }
    }
}
