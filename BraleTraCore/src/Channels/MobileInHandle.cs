using System;
using System.Net.Sockets;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A mobile client that came in; JmtClientManager keeps it and closes it once it has been
    /// silent for five minutes. What it sends keeps it alive.
    /// </summary>
    public class MobileInHandle : TcpClientHandle
    {
        private static readonly TimeSpan Silence = TimeSpan.FromMinutes(5);
        private DateTime _lastData = DateTime.UtcNow;

        public MobileInHandle(TcpClient client) : base(client)
        {
            JmtClientManager.Instance.AddHandle(this);
        }

        public bool Expared
        {
            get { return DateTime.UtcNow - _lastData >= Silence; }
        }

        /// <summary>
        /// A mobile client speaks first: it gets no greeting.
        /// </summary>
        public override void SendGreeting()
        {
        }

        protected override void OnData(byte[] data)
        {
            _lastData = DateTime.UtcNow;
        }

        public override void Close()
        {
            JmtClientManager.Instance.RemoveHandle(this);
            base.Close();
        }
    }
}
