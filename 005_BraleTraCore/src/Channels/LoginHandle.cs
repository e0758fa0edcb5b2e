using System.Net.Sockets;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A receiver dialing in: asked for its login. Receiver accounts are not checked here yet, so
    /// what it answers closes the connection.
    /// </summary>
    public class LoginHandle : TcpClientHandle
    {
        public LoginHandle(TcpClient client) : base(client)
        {
        }

        public override void SendGreeting()
        {
            Send(Constants.LoginAnswer);
        }

        protected override void OnData(byte[] data)
        {
            Close();
        }
    }
}
