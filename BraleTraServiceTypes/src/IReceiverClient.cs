/*
 * Repeats two IHub operations, ReceiverSendPack and RcSiteConfigurationLoad, with the same
 * signatures but without WCF attributes.
 */
namespace BraleTra.ServiceTypes
{
    public interface IReceiverClient
    {
        ClientDataPacket ReceiverSendPack(UUID uuid, ClientDataPacket packet);

        RcSiteConfiguration RcSiteConfigurationLoad(UUID uuid);
    }
}
