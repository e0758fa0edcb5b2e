/*
 * Holds a client together with its receiver and modem data objects.
 */
using NetClient;

namespace NetControlLibrary
{
    public class NavigateParams
    {
        public Client Client;
        public ClientDataReceiver ReceiverInfo;
        public ClientDataModem StatusModemInfo;
    }
}
