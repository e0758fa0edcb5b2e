using System;
using BraleTra.ServiceTypes;

namespace NetClient
{
    /// <summary>
    /// The last state the hub reported for its connections.
    /// </summary>
    public class ConnectionUpdate
    {
        public ConnectionsState State { get; set; }
        public string Message { get; set; }
        public DateTime LastTime { get; set; }
    }
}
