/*
 * Declares the WCF operations a client calls to list, refresh, add, edit, delete, force and drop
 * connections. The callback contract lets the service call the client back, so it needs a duplex
 * binding.
 */
using System.ServiceModel;

namespace BraleTra.ServiceTypes
{
    [ServiceContract(CallbackContract = typeof(ConnectionProvider.IConnectionCallback))]
    public interface IConnectionClient
    {
        [OperationContract]
        ConnectionParams ConnectGetList();
        [OperationContract]
        ConnectionParams UpdateAvailablePorts();

        [OperationContract]
        void ConnectAdd(ConnectionSet connectionSet);

        [OperationContract]
        void ConnectEdit(ConnectionSet connection);

        [OperationContract]
        void ConnectDelete(UUID uuid);

        [OperationContract]
        ForcedConnectionReply ConnectForce(ConnectionSet connectionSet);

        [OperationContract]
        void Disconnect(UUID uuid, bool disable);
    }
}
