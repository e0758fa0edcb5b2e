/*
 * Keeps a shared list of remote ports and reports which connections this machine can make: the
 * serial port names the system gives, plus a copy of that list. Every access to the list holds its
 * lock, so other threads may add or remove ports while a caller works with its copy.
 */
using System.Collections.Generic;
using System.IO.Ports;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// Tells the ports this machine offers for connections.
    /// </summary>
    public class Channeler
    {
        /// <summary>
        /// Set once by the static constructor; the private constructor allows no other instance.
        /// </summary>
        public static Channeler Instance { get; private set; }

        static Channeler()
        {
            Instance = new Channeler();
        }

        private readonly List<RemotePort> _remotePorts = new List<RemotePort>();

        private Channeler()
        {
        }

        /// <summary>
        /// A port that a remote program offers the hub.
        /// </summary>
        public void AddRemotePort(RemotePort port)
        {
            lock (_remotePorts)
            {
                // A port whose uuid is already listed replaces the old entry instead of adding a
                // second one.
                _remotePorts.RemoveAll(p => p.uuid == port.uuid);
                _remotePorts.Add(port);
            }
        }

        public void RemoveRemotePort(RemotePort port)
        {
            lock (_remotePorts) _remotePorts.RemoveAll(p => p.uuid == port.uuid);
        }

        public ConnectionParams UpdateAvailablePorts()
        {
            var serial = SerialPort.GetPortNames();
            return new ConnectionParams
                {
                    ConnectionSet = new ConnectionSet[0],
                    SerialPorts = serial,
                    UsbPorts = serial,
                    CanPorts = new string[0],
                    RemotePorts = RemotePorts()
                };
        }

        private RemotePort[] RemotePorts()
        {
            lock (_remotePorts) return _remotePorts.ToArray();
        }
    }
}
