/*
 * Unwrapped response message whose single body part is read from a DownloadLatestOAFResponse
 * element in the service's namespace.
 */
using System.ServiceModel;

namespace NetControlLibrary.Views
{
    [MessageContract(IsWrapped = false)]
    public class DownloadLatestOAFResponse
    {
        [MessageBodyMember(Name = "DownloadLatestOAFResponse", Namespace = OAFServiceInterfaceClient.Namespace, Order = 0)]
        public DownloadLatestOAFResponseBODY DownloadLatestOAFResponseBODY;
    }
}
