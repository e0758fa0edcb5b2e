/*
 * Keeps a process-wide list of logged-in duplex service clients. ClientLogin checks credentials,
 * records a Client with its callback channel and session id, and hooks the channel's Faulted and
 * Closing events. Either event leads to DisconnectClient, which removes the client and raises
 * OnClientDisconnectEvent. Lookups by session id or UUID take the same lock that guards additions
 * and removals.
 */
#region Using

using System;
using System.Collections.Generic;
using BraleTra.ServiceTypes;
using System.ServiceModel;
using System.Linq;
using LocalResources.Properties;

#endregion

namespace BraleTra.Core.Users {
    /// <summary>
    /// Client manager
    /// </summary>
    public class ClientManager {
        #region Properties

        /// <summary>
        /// Clients instance connected to Server
        /// </summary>
        public static ClientManager Instance { get; private set; }

        /// <summary>
        /// List of clients connected to Server
        /// </summary>
        private readonly List<Client> _clients; 

        #endregion

        /// <summary>
        /// The static constructor creates the single instance before first use, and the private
        /// constructor prevents any other instance.
        /// </summary>
        static ClientManager() {
            Instance = new ClientManager();
        }

        private ClientManager()
        {
            _clients = new List<Client>();
        }

        #region Events

        /// <summary>
        /// Event occured when a client disconnect from the server
        /// </summary>
        public event EventHandler<EventArgs> OnClientDisconnectEvent; 

        #endregion

        #region Functions

        /// <summary>
        /// Client login to server
        /// </summary>
        /// <param name="uuid">USER UID</param>
        /// <param name="login">User login</param>
        /// <param name="password">User password</param>
        public void ClientLogin(UUID uuid, string login, string password)
        {
            // A null result means the credentials were rejected. The method then throws
            // ClientPointException with a localized message and adds nothing.
            var userInfo = UserManager.Instance.CheckLogin(login, password);
            if (userInfo != null)
            {
                // Needs OperationContext.Current, so it works only inside a service operation on a
                // duplex channel.
                var callback = OperationContext.Current.GetCallbackChannel<IClientCallback>();
                var clientSession = new Client(callback)
                    {
                        Uuid = uuid, 
                        SessionId = OperationContext.Current.SessionId,
                        BaseAccess = userInfo.Access,
                        Connected = true
                    };
                // Nothing checks for duplicates: a second login on the same session adds another
                // entry, and session lookups return the first one.
                lock (_clients) _clients.Add(clientSession);
                // The handlers are attached per login and use the sender's session id to find the
                // client again.
                OperationContext.Current.Channel.Faulted += ClientFaulted;
                OperationContext.Current.Channel.Closing += ChannelClosing;
            }
            else
                throw new ClientPointException(Resources.WrongLoginPassw);
        }

        /// <summary>
        /// Redirect data to client
        /// </summary>
        /// <param name="friendlyHubRecord">Hub record to redirect data</param>
        public void ClientRedirect(UUID friendlyHubRecord) {
            // Sessions that never logged in are ignored silently.
            var client = GetClientBySessionId(OperationContext.Current.SessionId);
            if (client == null)
                return;
            // Only UUID.Zero is handled, and it redirects to the main hub; any other value leaves
            // the client unchanged.
            if (friendlyHubRecord == UUID.Zero)
            {
                client.RedirectedHub = Hub.Instance;
                client.IsRedirected = true;
            }
        }

        /// <summary>
        /// Get all clients
        /// </summary>
        /// <returns>List of clients</returns>
        public List<Client> GetAllClients() {
            // Returns the internal list itself rather than a copy, so later logins and disconnects
            // show up in it. Those changes are made under lock(_clients).
            return _clients;
        }

        /// <summary>
        /// Get client by uuid
        /// </summary>
        /// <param name="uuid">Client uuid</param>
        /// <returns>Client</returns>
        public Client GetClientByUUID(UUID uuid) {
            // Returns null when no client has that UUID.
            lock (_clients) return _clients.FirstOrDefault(client => client.Uuid == uuid);
        }

        /// <returns>Client connected</returns>
        public Client GetClientBySessionId(string sessionId)
        {
            lock (_clients) return _clients.FirstOrDefault(client => client.SessionId == sessionId);
        }

        /// <summary>
        /// Get access for client
        /// </summary>
        /// <param name="uuid">UUID of client</param>
        /// <param name="access">Needed access</param>
        /// <returns>If client has requested access</returns>
        public bool GetAccess(UUID uuid, AccessModule access)
        {
            // Grants every request; neither argument is read.
            return true;
        }

        /// <summary>
        /// Fires when a client disconnect from the server
        /// </summary>
        private void ChannelClosing(object sender, EventArgs e) {
            // The sender is the channel raising the event; its session id finds the client, which
            // is null if it was already removed.
            var iChannel = (IContextChannel)sender;
            var sessionId = iChannel.SessionId;
            
            var client = GetClientBySessionId(sessionId);
            if(client != null)
                DisconnectClient(client);        
        }

        private void ClientFaulted(object sender, EventArgs e)
        {
            // Same lookup as ChannelClosing, so a fault and a later close remove the client only
            // once.
            var iChannel = (IContextChannel)sender;
            var sessionId = iChannel.SessionId;
          
            var client = GetClientBySessionId(sessionId);
            if (client != null)
                DisconnectClient(client);
        }

        /// <summary>
        /// Disconnect client from server and removes it from clients list
        /// </summary>
        /// <param name="client">Client</param>
        private void DisconnectClient(Client client)
        {
            // Connected is cleared first so code still holding this Client sees it as gone. The
            // event is raised outside the lock.
            client.Connected = false;
            lock (_clients) _clients.Remove(client);

            if (OnClientDisconnectEvent != null) {
                // The sender is the disconnected Client, not the manager.
                OnClientDisconnectEvent(client, new EventArgs());
            }
        }

        #endregion
    }
}
