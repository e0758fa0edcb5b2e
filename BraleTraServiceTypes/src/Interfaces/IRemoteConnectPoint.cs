using System.ServiceModel;

namespace BraleTra.ServiceTypes.Interfaces
{
    /// <summary>
    /// The hub's service for a remote port program: it logs in, lists the ports it offers and
    /// carries their data; the hub opens, writes to and closes them through the callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IRemoteConnectPointCallback))]
    public interface IRemoteConnectPoint
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        void Login(UUID uuid, string login, string password);

        [OperationContract]
        void UpdateConnectionList(RemotePort Set);

        [OperationContract]
        void RemoveConnection(RemotePort Set);

        [OperationContract]
        bool onConnect(UUID parent, UUID connection);

        [OperationContract]
        void onData(UUID connection, byte[] data);

        [OperationContract]
        void onClose(UUID connection);
    }
}
