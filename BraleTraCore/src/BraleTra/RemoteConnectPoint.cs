namespace BraleTra
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using BraleTra.Core;
    using BraleTra.Core.Channels;
    using BraleTra.Core.Users;
    using BraleTra.ServiceTypes;
    using BraleTra.ServiceTypes.Interfaces;
    using LocalResources.Properties;

    /// <summary>
    /// The service where a remote program logs in and offers the ports of its machine; the hub
    /// lists them among its available ports. A connection slot on such a port opens a connection
    /// there through the program (Connect): the hub asks it to open the connection, the program
    /// confirms (onConnect), hands in what the device sends (onData) and tells of its end
    /// (onClose); the hub writes and closes through the program's callback.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class RemoteConnectPoint : IRemoteConnectPoint
    {
        private static readonly Dictionary<UUID, RemoteConnectPoint> Owners = new Dictionary<UUID, RemoteConnectPoint>();
        private static readonly Dictionary<UUID, RemoteStream> Streams = new Dictionary<UUID, RemoteStream>();
        private bool _logged;
        private IRemoteConnectPointCallback _callback;

        public void Ping()
        {
        }

        public void Login(UUID uuid, string login, string password)
        {
            if (UserManager.Instance.CheckLogin(login, password) == null) throw new ClientPointException(Resources.WrongLoginPassw);
            _logged = true;
            _callback = OperationContext.Current.GetCallbackChannel<IRemoteConnectPointCallback>();
        }

        public void UpdateConnectionList(RemotePort Set)
        {
            CheckLogged();
            Channeler.Instance.AddRemotePort(Set);
            lock (Owners) Owners[Set.uuid] = this;
        }

        public void RemoveConnection(RemotePort Set)
        {
            CheckLogged();
            Channeler.Instance.RemoveRemotePort(Set);
            lock (Owners)
                if (Owners.ContainsKey(Set.uuid) && Owners[Set.uuid] == this) Owners.Remove(Set.uuid);
        }

        /// <summary>
        /// The program opened the connection the hub asked for on its port; false when no channel
        /// of the hub waits for it there.
        /// </summary>
        public bool onConnect(UUID parent, UUID connection)
        {
            CheckLogged();
            var stream = Find(connection);
            if (stream == null || stream.Port != parent) return false;
            stream.Opened();
            return true;
        }

        public void onData(UUID connection, byte[] data)
        {
            CheckLogged();
            var stream = Find(connection);
            if (stream != null) stream.Received(data);
        }

        public void onClose(UUID connection)
        {
            CheckLogged();
            var stream = Find(connection);
            if (stream == null) return;
            Forget(connection);
            stream.Ended();
        }

        /// <summary>
        /// A connection on the remote port, opened through the program that offers it.
        /// </summary>
        public static RemoteStream Connect(UUID port, int timeout)
        {
            RemoteConnectPoint owner;
            lock (Owners) Owners.TryGetValue(port, out owner);
            if (owner == null) throw new BraleTraException(Resources.RemotePortUnavailable);
            var callback = owner._callback;
            var connection = UUID.Random();
            var stream = new RemoteStream(port, data => callback.Send(connection, data), () =>
                {
                    Forget(connection);
                    callback.Close(connection);
                });
            lock (Streams) Streams[connection] = stream;
            callback.Open(connection);
            if (stream.WaitOpened(timeout)) return stream;
            stream.Close();
            throw new BraleTraException(Resources.RemotePortDisabled);
        }

        private static RemoteStream Find(UUID connection)
        {
            RemoteStream stream;
            lock (Streams) return Streams.TryGetValue(connection, out stream) ? stream : null;
        }

        private static void Forget(UUID connection)
        {
            lock (Streams) Streams.Remove(connection);
        }

        private void CheckLogged()
        {
            if (!_logged) throw new ClientPointException(Resources.WrongLoginPassw);
        }
    }
}
