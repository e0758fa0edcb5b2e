using System.ServiceModel;

namespace BraleTra.ServiceTypes.Interfaces
{
    /// <summary>
    /// The hub's service for clients: IHub's operations, which a client may call once it has
    /// logged in, and the login itself. ClientRedirect(UUID.Zero) points the session at this hub.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IClientCallback))]
    public interface IClientPoint : IHub
    {
        [OperationContract]
        void ClientLogin(UUID uuid, string login, string password);

        [OperationContract]
        FriendlyHubInfo[] FriendlyHubList();

        [OperationContract]
        void ClientRedirect(UUID friendlyHubRecord);
    }
}
