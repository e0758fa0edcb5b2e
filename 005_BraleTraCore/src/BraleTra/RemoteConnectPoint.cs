namespace BraleTra
{
    using System.ServiceModel;

    using BraleTra.Core;
    using BraleTra.Core.Channels;
    using BraleTra.Core.Users;
    using BraleTra.ServiceTypes;
    using BraleTra.ServiceTypes.Interfaces;
    using LocalResources.Properties;

    /// <summary>
    /// The service where a remote program logs in and offers the ports of its machine; the hub
    /// lists them among its available ports.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class RemoteConnectPoint : IRemoteConnectPoint
    {
        private bool _logged;

        public void Ping()
        {
        }

        public void Login(UUID uuid, string login, string password)
        {
            if (UserManager.Instance.CheckLogin(login, password) == null) throw new ClientPointException(Resources.WrongLoginPassw);
            _logged = true;
        }

        public void UpdateConnectionList(RemotePort Set)
        {
            CheckLogged();
            Channeler.Instance.AddRemotePort(Set);
        }

        public void RemoveConnection(RemotePort Set)
        {
            CheckLogged();
            Channeler.Instance.RemoveRemotePort(Set);
        }

        /// <summary>
        /// No channel of the hub runs over a remote port, so none takes the connection.
        /// </summary>
        public bool onConnect(UUID parent, UUID connection)
        {
            CheckLogged();
            return false;
        }

        public void onData(UUID connection, byte[] data)
        {
            CheckLogged();
        }

        public void onClose(UUID connection)
        {
            CheckLogged();
        }

        private void CheckLogged()
        {
            if (!_logged) throw new ClientPointException(Resources.WrongLoginPassw);
        }
    }
}
