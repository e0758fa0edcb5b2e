using System.Linq;
using System.Net.Sockets;
using System.Text;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Channels
{
    /// <summary>
    /// A receiver dialing in: asked for its login and password, one line each, it logs in with a
    /// receiver account in Constants.Attempts tries. Logged in, its connection is a receiver of
    /// the hub like a connected slot; else it is closed.
    /// </summary>
    public class LoginHandle : TcpClientHandle
    {
        private readonly StringBuilder _input = new StringBuilder();
        private string _login;
        private int _attempts;

        public LoginHandle(TcpClient client) : base(client)
        {
        }

        public override void SendGreeting()
        {
            Send(Constants.LoginAnswer);
        }

        protected override void OnData(byte[] data)
        {
            _input.Append(Encoding.ASCII.GetString(data));
            int end;
            while ((end = _input.ToString().IndexOf('\n')) >= 0)
            {
                var line = _input.ToString(0, end).Trim();
                _input.Remove(0, end + 1);
                if (_login == null)
                {
                    _login = line;
                    Send(Constants.PasswordAnswer);
                    continue;
                }
                var login = _login;
                _login = null;
                if (Hub.Instance.RcAccountGetList().Any(a => a.Enabled && a.Login == login && a.Password == line))
                {
                    Send(Constants.ConfirmAnswer + Constants.StringEnd);
                    Hub.Instance.ReceiverDialIn(HandOver(), login);
                    return;
                }
                Send(Constants.IncorrectAnswer + Constants.StringEnd);
                if (++_attempts >= Constants.Attempts)
                {
                    SystemLog.Write(LogRecordType.Warning, Resources.RcAccountNotFoundError + " " + login);
                    Close();
                    return;
                }
                Send(Constants.LoginAnswer);
            }
        }
    }
}
