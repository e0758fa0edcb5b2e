using System.Globalization;
using System.Net;
using System.Net.Sockets;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A device that is a TCP client (its tcpcl port): the hub listens on the set's Port and the
    /// first device that connects there is the channel.
    /// </summary>
    public class DriverTcpCl : Driver
    {
        private TcpListener _listener;
        private TcpClient _client;

        public DriverTcpCl(ConnectionSet set) : base(set)
        {
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.tcpcl; }
        }

        /// <summary>
        /// Waits for the device; Close ends the wait.
        /// </summary>
        protected override System.IO.Stream Open()
        {
            int port;
            if (!int.TryParse(Property(Constants.PortProperty), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                throw new BraleTraException(Resources.OpenReceiverConnectionError);
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            try
            {
                _client = _listener.AcceptTcpClient();
            }
            finally
            {
                _listener.Stop();
            }
            return _client.GetStream();
        }

        public override void Close()
        {
            base.Close();
            if (_listener != null) _listener.Stop();
            if (_client != null) _client.Close();
        }
    }
}
