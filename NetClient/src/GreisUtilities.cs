/*
 * Sends a packet to a receiver and returns one trimmed value from its reply.
 */
using BraleTra.ServiceTypes;
using System;
using System.Linq;

namespace NetClient
{
    public static class GreisUtilities
    {
        public const string FileNumber = "print,/par/dev/blk/a/files";

        public static string PrintGreisParam(IReceiverClient client, ClientDataPacket packet, UUID receiverUuid )
        {
            var r = client.ReceiverSendPack(receiverUuid, packet);
            // The loop returns on the first error-free element tagged "FileNumber"; later matches
            // are ignored.
            foreach (var element in r.Elements.Where(item => item.userComment == "FileNumber" && item.ErrCode == PackElementErrCode.none))
            {
                return element.OutValue.Trim();
            }
            // Reached when no element matches.
            return string.Empty;
        }
    }
}
