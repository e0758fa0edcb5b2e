/*
 * Unwrapped request message of the LatestOAF call, whose body is just the LatestOAFRequest
 * element.
 */
using System.ServiceModel;

namespace NetControlLibrary.Views
{
    [MessageContract(IsWrapped = false)]
    public class LatestOAF
    {
        [MessageBodyMember(Namespace = OAFServiceInterfaceClient.Namespace, Order = 0)]
        public LatestOAFRequest LatestOAFRequest;
    }
}
