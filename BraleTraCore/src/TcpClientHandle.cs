using System;
using System.Net.Sockets;
using System.Text;

namespace BraleTra.Core
{
    /// <summary>
    /// A client that came in on one of the hub's TCP services: greeted, then read as its data
    /// comes.
    /// </summary>
    public abstract class TcpClientHandle : IDisposable
    {
        private readonly TcpClient _client;
        private readonly byte[] _buffer = new byte[4096];
        private bool _handedOver;

        protected TcpClientHandle(TcpClient client)
        {
            _client = client;
        }

        protected NetworkStream Stream
        {
            get { return _client.GetStream(); }
        }

        public abstract void SendGreeting();

        /// <summary>
        /// Handles the data read; the handle reads on until it is closed.
        /// </summary>
        protected abstract void OnData(byte[] data);

        public void ReadAsync()
        {
            try
            {
                Stream.BeginRead(_buffer, 0, _buffer.Length, ReadCompleted, null);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void ReadCompleted(IAsyncResult ar)
        {
            int count;
            try
            {
                count = Stream.EndRead(ar);
            }
            catch (Exception)
            {
                count = 0;
            }
            if (count <= 0)
            {
                Close();
                return;
            }
            var data = new byte[count];
            Array.Copy(_buffer, data, count);
            try
            {
                OnData(data);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                Close();
                return;
            }
            if (_client.Connected && !_handedOver) ReadAsync();
        }

        /// <summary>
        /// Gives the connection away: the handle reads no more and leaves it open.
        /// </summary>
        protected TcpClient HandOver()
        {
            _handedOver = true;
            return _client;
        }

        protected void Send(string text)
        {
            Send(Encoding.ASCII.GetBytes(text));
        }

        protected void Send(byte[] bytes)
        {
            Stream.Write(bytes, 0, bytes.Length);
        }

        public virtual void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
