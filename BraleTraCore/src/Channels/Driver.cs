using System;
using System.IO;
using System.Threading;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A channel to a device: opens it, hands every byte read to its protocol handler and sends
    /// what the handler gives back. The handler learns of the end of the channel through OnClose.
    /// </summary>
    public abstract class Driver : IChannelProtocolCallback, IDisposable
    {
        private readonly object _sendLocker = new object();
        private IChannelProtocol _handler;
        private System.IO.Stream _stream;
        private bool _closed;

        protected Driver(ConnectionSet set)
        {
            Settings = set;
        }

        public ConnectionSet Settings { get; private set; }

        protected abstract CurrTermType TermType { get; }

        /// <summary>
        /// Opens the device and returns the stream to read and write.
        /// </summary>
        protected abstract System.IO.Stream Open();

        protected string Property(string name)
        {
            string value;
            return Settings.Properties != null && Settings.Properties.TryGetValue(name, out value) ? value : null;
        }

        public void SetHandler(IChannelProtocol handler)
        {
            _handler = handler;
            handler.SetCallback(this);
        }

        /// <summary>
        /// Opens the channel, starts reading and lets the handler look for the device on it.
        /// </summary>
        public bool DriverScanActivate()
        {
            _stream = Open();
            _handler.setInfo(Settings.uuid, Settings.uuid, TermType, Settings.Name);
            new Thread(ReadLoop) { IsBackground = true, Name = "Driver " + Settings.uuid }.Start();
            return _handler.Scan();
        }

        private void ReadLoop()
        {
            var buffer = new byte[4096];
            try
            {
                int count;
                while ((count = _stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var data = new byte[count];
                    Array.Copy(buffer, data, count);
                    _handler.OnData(data);
                }
            }
            catch (Exception ex)
            {
                if (!_closed) Log.Write(ex);
            }
            Close();
            _handler.OnClose();
        }

        public void Send(byte[] bytes)
        {
            lock (_sendLocker)
            {
                _stream.Write(bytes, 0, bytes.Length);
                _stream.Flush();
            }
        }

        public virtual void Close()
        {
            _closed = true;
            if (_stream != null) _stream.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
