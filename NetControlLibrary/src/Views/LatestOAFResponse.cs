/*
 * Unwrapped response message whose body part is read from a LatestOAFResponse element into
 * LatestOAFResponseBODY.
 */
using System.ServiceModel;

namespace NetControlLibrary.Views
{
    [MessageContract(IsWrapped = false)]
    public class LatestOAFResponse
    {
        [MessageBodyMember(Name = "LatestOAFResponse", Namespace = OAFServiceInterfaceClient.Namespace, Order = 0)]
        public LatestOAFResponseBODY LatestOAFResponseBODY;
    }
}
