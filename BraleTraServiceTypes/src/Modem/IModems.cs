/*
 * Declares AddConnection, taking a ModemChannelBase with its ModemStaticInfo, and
 * ReceiverStatusUpdate, taking a ModemStatusInfo.
 */
namespace BraleTra.ServiceTypes.Modem
{
    public interface IModems
    {
        void AddConnection(ModemChannelBase channel, ModemStaticInfo info);

        void ReceiverStatusUpdate(ModemStatusInfo statusInfo);
    }
}
