/*
 * Connects a UDP client to the Address and Port settings and wraps it as a stream, so the base
 * driver can read and write a datagram device like any other stream. Each Write sends exactly one
 * datagram. Read hands one received datagram out over as many calls as the caller's buffer needs,
 * then waits for the next. Open throws before any socket exists if the address is empty or the
 * port is not an integer.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A device reached over UDP at the set's Address and Port: what is sent goes out as one
    /// datagram, and the datagrams that come back are read in turn.
    /// </summary>
    public class DriverUdp : Driver
    {
        private UdpClient _client;

        public DriverUdp(ConnectionSet set) : base(set)
        {
        }

        protected override CurrTermType TermType
        {
            get { return CurrTermType.tcp; }
        }

        protected override System.IO.Stream Open()
        {
            int port;
            var address = Property(Constants.AddressProperty);
            if (string.IsNullOrEmpty(address) || !int.TryParse(Property(Constants.PortProperty), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
                throw new BraleTraException(Resources.OpenReceiverConnectionError);
            _client = new UdpClient();
            // Connect fixes the remote endpoint, so Send below needs no address.
            _client.Connect(address, port);
            return new DatagramStream(_client);
        }

        public override void Close()
        {
            base.Close();
            if (_client != null) _client.Close();
        }

        /// <summary>
        /// The datagrams of the client as a stream: a read gives the rest of the last datagram or
        /// waits for the next one.
        /// </summary>
        private class DatagramStream : System.IO.Stream
        {
            private readonly UdpClient _client;
            /// <summary>
            /// Starts empty with _offset at 0, so the first Read finds the datagram used up and
            /// waits for one.
            /// </summary>
            private byte[] _datagram = new byte[0];
            private int _offset;

            public DatagramStream(UdpClient client)
            {
                _client = client;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // Example: a 1000-byte datagram read with count 512 gives 512, then 488, and only
                // the third read blocks on Receive. An empty datagram makes Read return 0.
                if (_offset == _datagram.Length)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    _datagram = _client.Receive(ref from);
                    _offset = 0;
                }
                var length = Math.Min(count, _datagram.Length - _offset);
                Array.Copy(_datagram, _offset, buffer, offset, length);
                _offset += length;
                return length;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // Copied out because Send takes the datagram from the start of an array, so a
                // slice with a non-zero offset has to be moved first.
                var datagram = new byte[count];
                Array.Copy(buffer, offset, datagram, 0, count);
                _client.Send(datagram, count);
            }

            /// <summary>
            /// Nothing is buffered here: every Write has already been sent.
            /// </summary>
            public override void Flush()
            {
            }

            public override bool CanRead
            {
                get { return true; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override long Length
            {
                get { throw new NotSupportedException(); }
            }

            public override long Position
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
