using System.Xml.Serialization;

namespace NetControlLibrary.Views
{
    [XmlType(Namespace = OAFServiceInterfaceClient.Namespace)]
    [XmlRoot("LatestOAFResponse", Namespace = OAFServiceInterfaceClient.Namespace)]
    public class LatestOAFResponseBODY
    {
        /// <summary>
        /// 0 when new options are ready for the receiver.
        /// </summary>
        [XmlElement(Order = 0)]
        public int OAFReady { get; set; }
    }
}
