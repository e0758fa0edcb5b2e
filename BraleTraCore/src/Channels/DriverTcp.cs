using System.Globalization;
using System.IO;
using System.Net.Sockets;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A device reached over TCP at the set's Address and Port.
    /// </summary>
    public class DriverTcp : Driver
    {
        private TcpClient _client;

        public DriverTcp(ConnectionSet set) : base(set)
        {
        }

        /// <summary>
        /// A device that dialed in to the hub: its accepted connection is the channel.
        /// </summary>
        public DriverTcp(ConnectionSet set, TcpClient client) : base(set)
        {
            _client = client;
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.tcp; }
        }

        protected override System.IO.Stream Open()
        {
            if (_client != null) return _client.GetStream();
            int port;
            var address = Property(Constants.AddressProperty);
            if (string.IsNullOrEmpty(address) || !int.TryParse(Property(Constants.PortProperty), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                throw new BraleTraException(Resources.OpenReceiverConnectionError);
            _client = new TcpClient();
            _client.Connect(address, port);
            return _client.GetStream();
        }

        public override void Close()
        {
            base.Close();
            if (_client != null) _client.Close();
        }
    }
}
