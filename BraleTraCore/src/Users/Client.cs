using System;
using System.Collections.Generic;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Users
{
    /// <summary>
    /// A client logged in to the hub: its callback channel, its session, the hub it is sent to
    /// and what it subscribed to.
    /// </summary>
    public class Client
    {
        public Client(IClientCallback callback)
        {
            Callback = callback;
            SatInfoReceivers = new HashSet<UUID>();
            News = new Queue<Action<IClientCallback>>();
        }

        public IClientCallback Callback { get; private set; }
        public UUID Uuid { get; set; }
        public string SessionId { get; set; }
        public UserAccess BaseAccess { get; set; }
        public bool Connected { get; set; }
        public IHub RedirectedHub { get; set; }
        public bool IsRedirected { get; set; }

        public bool ReceiverStatusSubscribed { get; set; }
        public bool ConnectionsStatusSubscribed { get; set; }
        public bool CasterSubscribed { get; set; }
        public bool TasksStatusSubscribed { get; set; }
        public bool NtripClientSubscribed { get; set; }
        public bool ModemStatusSubscribed { get; set; }
        public HashSet<UUID> SatInfoReceivers { get; private set; }

        /// <summary>
        /// The news not yet called back, in the order they came; Hub.Notify calls back the first.
        /// </summary>
        public Queue<Action<IClientCallback>> News { get; private set; }
    }
}
