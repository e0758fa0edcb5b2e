using BraleTra.ServiceTypes.Ntrip;

namespace NetClient.Subscribers
{
    /// <summary>
    /// A view that shows the caster's NTRIP clients as the callbacks report them.
    /// </summary>
    public interface INtripSubscriber
    {
        void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate);
        void NtripClientAdded(NtripClient[] ntripClients);
        void CasterEventUpdate(CasterEventInfo[] events);
    }
}
