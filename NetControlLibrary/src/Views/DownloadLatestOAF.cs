/*
 * Unwrapped request message of the DownloadLatestOAF call, whose whole SOAP body is the request
 * element.
 */
using System.ServiceModel;

namespace NetControlLibrary.Views
{
    [MessageContract(IsWrapped = false)]
    public class DownloadLatestOAF
    {
        [MessageBodyMember(Namespace = OAFServiceInterfaceClient.Namespace, Order = 0)]
        public DownloadLatestOAFRequest DownloadLatestOAFRequest;
    }
}
