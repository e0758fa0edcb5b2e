using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using BraleTra;
using BraleTra.ServiceTypes;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub's incoming TCP services, switched on through HubSettSet as the hub administration
    /// does it: receivers dialing in with a receiver account.
    /// </summary>
    [Collection("Hub")]
    public class IncomingTests
    {
        private readonly HubFixture _hub;

        public IncomingTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Answers the hub's prompts with the login and password until it closes the connection;
        /// all it sent.
        /// </summary>
        private static string Converse(int port, string login, string password)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                var stream = client.GetStream();
                stream.ReadTimeout = 20000;
                var text = new StringBuilder();
                var buffer = new byte[1024];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    text.Append(Encoding.ASCII.GetString(buffer, 0, read));
                    var answer = text.ToString().EndsWith(Constants.LoginAnswer) ? login : text.ToString().EndsWith(Constants.PasswordAnswer) ? password : null;
                    if (answer == null) continue;
                    var line = Encoding.ASCII.GetBytes(answer + "\r\n");
                    stream.Write(line, 0, line.Length);
                }
                return text.ToString();
            }
        }

        [Fact]
        public void ReceiverDialingInWithItsAccountIsAReceiverUntilItHangsUp_AWrongPasswordIsClosedAfterThreeTries()
        {
            var client = _hub.Login("<password>", new Callback());
            var settings = client.HubSettGet().HubSettings;
            System.Diagnostics.Process receiver = null;
            try
            {
                client.RcAccountAdd(new RcAccountInfo { uuid = UUID.Random(), Login = "rover", Password = "secret", Enabled = true });
                settings.EnTcpIncoming = true;
                client.HubSettSet(settings);

                var refused = Converse(Config.TcpIncomingPort, "rover", "wrong");
                Assert.Equal(3, refused.Split(new[] { Constants.IncorrectAnswer }, StringSplitOptions.None).Length - 1);
                Assert.DoesNotContain(Constants.ConfirmAnswer, refused);

                var folder = Path.Combine(Path.GetTempPath(), "dialing" + Config.TcpIncomingPort);
                receiver = HubFixture.StartReceiver("127.0.0.1:" + Config.TcpIncomingPort + ":rover:secret", folder, "DIAL01");
                ReceiverStaticInfo dialed = null;
                HubFixture.Until(() => (dialed = client.ReceiverGetList().FirstOrDefault(r => r.RcSettings.ID == "DIAL01")) != null);
                Assert.NotNull(dialed);
                var pack = new ClientDataPacket { PackId = UUID.Random() };
                pack.Elements.Add(new ClientPackElement { inputValue = "print,/par/rcv/model" });
                Assert.Equal("TRX", client.ReceiverSendPack(dialed.uuid, pack).Elements[0].OutValue);

                receiver.Kill();
                HubFixture.Until(() => client.ReceiverGetList().All(r => r.RcSettings.ID != "DIAL01"));
                Assert.DoesNotContain(client.ReceiverGetList(), r => r.RcSettings.ID == "DIAL01");
            }
            finally
            {
                if (receiver != null && !receiver.HasExited) receiver.Kill();
                settings.EnTcpIncoming = false;
                client.HubSettSet(settings);
                client.Abort();
            }
        }
    }
}
