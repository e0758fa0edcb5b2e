/*
 * Wraps user-interface actions against a receiver reached through a NetClient Client.
 * DisconnectWithPrompt asks for confirmation and hands off to Disconnect, which runs the
 * disconnect on a pool thread. The four receiver commands each build a one-element packet holding
 * a raw text command and pass it to RunAction. RunAction sends the packet, blocks for the reply
 * and turns the first element error into a BraleTraException that reaches the caller. The class
 * holds no state, so the methods can be called in any order.
 */
using AuxControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetClient;

namespace NetControlLibrary.Views
{
    /// <summary> Utility methods for UserInterface methods. </summary>
    static class ClientUtilities
    {
        /// <summary>
        /// Only shows the FileTransferString resource in an error box; it neither checks nor
        /// changes any connection.
        /// </summary>
        public static void ConnectionBusyError()
        {
            UIUtilities.ShowErrorMessageBox(Resources.FileTransferString);
        }

        /// <summary>
        /// Disconnects only when the user answers Yes; any other answer leaves the connection open.
        /// </summary>
        public static void DisconnectWithPrompt(Client client, UUID connectionUuid,
            bool disable, string connectionTempPort)
        {
            // The port text is appended with no separator, so any spacing or punctuation has to
            // come from the resource string itself.
            string message = Resources.DisconnectFromString + connectionTempPort;

            MessageBoxResult result = UIUtilities.ShowConfirmationMessageBox(
                message, Resources.ConnectionsString);

            if (result == MessageBoxResult.Yes)
            {
                Disconnect(client, connectionUuid, disable);
            }
        }

        public static void Disconnect(Client client, UUID connectionUuid, bool disable)
        {
            // Runs on a pool thread so the caller returns at once; failures go to a message box
            // and never reach the caller.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // The delegate captures connectionUuid and disable, so the pool thread uses
                    // the values given to this call.
                    client.Disconnect(connectionUuid, disable);
                }
                catch (Exception e)
                {
                    // The message box is raised from the pool thread, and only the exception
                    // message is shown.
                    UIUtilities.ShowErrorMessageBox(e.Message);
                }
            });
        }

        /// <summary>
        /// Sends the packet and waits for the reply; throws for the first element whose ErrCode is
        /// not the default, so later errors are not reported.
        /// </summary>
        public static void RunAction(Client client, UUID receiverUuid, ClientDataPacket sendPack)
        {
            // ReceiverSendPack returns the reply packet, and any exception it throws is not caught
            // here, so it reaches the caller unchanged.
            ClientDataPacket response = client.ReceiverSendPack(receiverUuid, sendPack);

            // An element counts as failed only when its ErrCode differs from the enum's default
            // value. An empty Elements list therefore counts as success.
            foreach (var errElem in response.Elements.Where(
                element => element.ErrCode != default(PackElementErrCode)))
            {
                // The failed element's OutValue becomes the exception message.
                throw new BraleTraException(errElem.OutValue);
            }
        }

        public static void ResetReceiver(Client client, UUID receiverUuid)
        {
            // Single shell command with one attempt, under a fresh random PackId.
            ClientDataPacket sendPack = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                {
                                    // The command text is sent verbatim as a raw service element.
                                    Service = PackElementService.raw,
                                    inputValue = "set,reset,on",
                                    Attempts = 1
                                }
                            }
            };

            RunAction(client, receiverUuid, sendPack);
        }


        public static void ClearNVRamReceiver(Client client, UUID receiverUuid)
        {
            // Built the same way as in ResetReceiver, with one raw element, one attempt and a new
            // random PackId; only the command text differs.
            ClientDataPacket sendPack = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                {
                                    Service = PackElementService.raw,
                                    inputValue = "init,/dev/nvm/a",
                                    Attempts = 1
                                }
                            }
            };

            RunAction(client, receiverUuid, sendPack);
        }

        public static void InitParReceiver(Client client, UUID receiverUuid)
        {
            // Follows the same one-element raw pattern as ClearNVRamReceiver, with a different
            // command string.
            ClientDataPacket sendPack = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                {
                                    Service = PackElementService.raw,
                                    inputValue = "init,/par/",
                                    Attempts = 1
                                }
                            }
            };

            RunAction(client, receiverUuid, sendPack);
        }

        public static void ResetRtk(Client client, UUID receiverUuid)
        {
            ClientDataPacket sendPack = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                {
                                    // Attempts is left unset here, so this element keeps the
                                    // ClientPackElement default rather than 1.
                                    Service = PackElementService.raw,
                                    inputValue = "set,/par/pos/pd/reset,on"
                                }
                            }
            };

            // Errors from RunAction are not caught in any of these command methods, so a UI caller
            // must handle BraleTraException itself.
            RunAction(client, receiverUuid, sendPack);
        }


    }
}
