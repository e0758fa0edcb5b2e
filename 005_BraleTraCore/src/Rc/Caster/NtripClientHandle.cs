using System.Net.Sockets;

namespace BraleTra.Core.Rc.Caster
{
    /// <summary>
    /// An NTRIP client of the hub's caster. The caster does not serve mount points yet, so its
    /// request closes the connection.
    /// </summary>
    public class NtripClientHandle : TcpClientHandle
    {
        public NtripClientHandle(TcpClient client) : base(client)
        {
        }

        public override void SendGreeting()
        {
        }

        protected override void OnData(byte[] data)
        {
            Close();
        }
    }
}
