using System;
using System.Collections.Generic;
using System.Linq;

namespace BraleTra.Core.Rc.Caster
{
    /// <summary>
    /// The hub's NTRIP caster: the mount points that an NTRIP server feeds now, and the clients
    /// that take each mount point's data.
    /// </summary>
    public class NtripCaster
    {
        public static NtripCaster Instance { get; private set; }

        static NtripCaster()
        {
            Instance = new NtripCaster();
        }

        private readonly HashSet<string> _sources = new HashSet<string>();
        private readonly List<NtripClientHandle> _clients = new List<NtripClientHandle>();

        private NtripCaster()
        {
        }

        /// <summary>
        /// False when another server feeds the mount point already.
        /// </summary>
        public bool AddSource(string mountPoint)
        {
            lock (_sources) return _sources.Add(mountPoint);
        }

        public void RemoveSource(string mountPoint)
        {
            lock (_sources) _sources.Remove(mountPoint);
        }

        public void AddClient(NtripClientHandle client)
        {
            lock (_clients) _clients.Add(client);
        }

        public void RemoveClient(NtripClientHandle client)
        {
            lock (_clients) _clients.Remove(client);
        }

        public bool HasClients(string mountPoint)
        {
            lock (_clients) return _clients.Any(c => c.MountPoint == mountPoint);
        }

        public int CountClients(Func<NtripClientHandle, bool> which)
        {
            lock (_clients) return _clients.Count(which);
        }

        /// <summary>
        /// Sends a server's data to every client of its mount point.
        /// </summary>
        public void Publish(string mountPoint, byte[] data)
        {
            NtripClientHandle[] clients;
            lock (_clients) clients = _clients.Where(c => c.MountPoint == mountPoint).ToArray();
            foreach (var client in clients) client.Forward(data);
        }
    }
}
