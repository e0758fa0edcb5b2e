/*
 * Callback contract with four request-reply operations, each keyed by a connection UUID, to open,
 * send bytes over, close and report the status of a connection.
 */
using System.ServiceModel;

namespace BraleTra.ServiceTypes.Interfaces
{
    [ServiceContract]
    public interface IRemoteConnectPointCallback
    {
        [OperationContract]
        void Open(UUID connection);

        [OperationContract]
        void Send(UUID connection, byte[] data);

        [OperationContract]
        void Close(UUID connection);

        [OperationContract]
        void Status(UUID connection, string status);
    }
}
