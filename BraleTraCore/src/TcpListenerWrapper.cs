/*
 * Accepts TCP connections one at a time in a loop. StartTcpClientAccept starts the listener and
 * begins an asynchronous accept. ClientAccepted completes it, builds a handle through the supplied
 * creator, sends the greeting, starts reading, and then arms the next accept. The hub's Stop event
 * sets a flag and stops the listener, which ends the loop.
 */
namespace BraleTra.Core
{
    #region Using

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using System.Net.Sockets;

    using BraleTra.ServiceTypes;
    using LocalResources.Properties;

    #endregion

    /// <summary>
    /// Wrapper for TcpListener
    /// </summary>
    public class TcpListenerWrapper
    {
        private readonly TcpListener _tcpListener;
        private readonly TcpClientHandleCreator _handleCreator;
        private bool _stopped;

        public TcpListenerWrapper(IPAddress ipAddress, int port, TcpClientHandleCreator handleCreator)
        {
            _tcpListener = new TcpListener(ipAddress, port);
            // Hooking the hub-wide Stop event means a hub shutdown also closes this listener.
            Hub.Instance.Stop += Stop;
            _handleCreator = handleCreator;
        }

        /// <summary>
        /// Start to accept a client
        /// </summary>
        public void StartTcpClientAccept()
        {
            try
            {
                _tcpListener.Start();
                // The listener is passed as state so the callback can complete the accept on the
                // same object.
                _tcpListener.BeginAcceptTcpClient(ClientAccepted, _tcpListener);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SystemLog.Write(LogRecordType.Error, Resources.ErrorStartingTcpServer + " " + ex.Message);
            }
        }

        /// <summary>
        /// TcpClient to accept
        /// </summary>
        /// <param name="ar">IAsyncResult</param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Log2.Write(System.String)")]
        private void ClientAccepted(IAsyncResult ar)
        {
            Console.WriteLine("ClientAccepted  stopped " + _stopped);
            // Stopping the listener still fires a pending callback; the flag makes it return
            // before EndAcceptTcpClient runs on a stopped listener.
            if (_stopped)
                return;
            try
            {
                var listener = (TcpListener)ar.AsyncState;
                var client = listener.EndAcceptTcpClient(ar);

                // Failures in the factory, the greeting or the first read are logged, and the
                // finally block still re-arms, so one bad client does not stop further accepts.
                var handle = _handleCreator.FactoryMethod(client);
                handle.SendGreeting();
                handle.ReadAsync();
              
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Log.Write(ex);                
            }
            finally
            {
                // This re-arms only while running, so exactly one accept is pending at a time
                // until Stop.
                if (_stopped == false)
                {
                    StartTcpClientAccept();
                }
            }
        }

        public void Stop(object sender, EventArgs e)
        {
            // The flag is set before the listener stops so that the callback fired by stopping
            // already sees it.
            _stopped = true;
            if (_tcpListener != null)
            {
                _tcpListener.Stop();
            }
        }
    }
}
