/*
 * Runs the hub's incoming services end to end over real sockets. Each test logs in an
 * administration client through the shared HubFixture and reads the current hub settings. It
 * switches one service on with HubSettSet, drives it from raw TcpClient or UdpClient connections,
 * and switches it off again in a finally block on the same settings object. Converse plays the
 * dial-in side of the login prompt exchange. Request writes a request and reads until an expected
 * marker. Get builds an NTRIP GET request with Basic credentials for Request to send.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using BraleTra;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub's incoming TCP services, switched on through HubSettSet as the hub administration
    /// does it: receivers dialing in with a receiver account, the NTRIP caster; the UDP echo that
    /// lets clients find a hub.
    /// </summary>
    [Collection("Hub")]
    public class IncomingTests
    {
        /// <summary>
        /// Injected by xUnit through the "Hub" collection, so every test class in that collection
        /// talks to the same running hub.
        /// </summary>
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
            // Each call opens its own connection. The loop below ends only when the hub closes it
            // and Read returns 0, or when the 20 second read timeout makes Read throw.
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
                    // The whole text received so far is tested, not only the last chunk, so a
                    // prompt split across two reads still matches. When the text ends with neither
                    // prompt, nothing is sent and reading simply goes on.
                    var answer = text.ToString().EndsWith(Constants.LoginAnswer) ? login : text.ToString().EndsWith(Constants.PasswordAnswer) ? password : null;
                    if (answer == null) continue;
                    // Each answer goes out as a single ASCII line ended by CR LF.
                    var line = Encoding.ASCII.GetBytes(answer + "\r\n");
                    stream.Write(line, 0, line.Length);
                }
                // Returns everything the hub sent, including what followed each answer, so the
                // caller can count the hub's replies in it.
                return text.ToString();
            }
        }

        /// <summary>
        /// Sends the request; what comes back until the text expected is in or the caster closes.
        /// </summary>
        private static string Request(TcpClient client, string request, string expected)
        {
            // The timeout is set only in this overload; callers of the stream overload rely on
            // whatever timeout the stream already has.
            var stream = client.GetStream();
            stream.ReadTimeout = 20000;
            return Request(stream, request, expected);
        }

        /// <summary>
        /// The request is always written first, even when it is empty, which writes zero bytes and
        /// goes straight to reading.
        /// </summary>
        internal static string Request(NetworkStream stream, string request, string expected)
        {
            var bytes = Encoding.ASCII.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);
            var text = new StringBuilder();
            var buffer = new byte[1024];
            int read;
            // The marker is tested before every read, so an empty expected string returns at once
            // without reading. Reading also stops when the caster closes (Read returns 0). Because
            // the test is on the accumulated text, the result can run past the marker by whatever
            // came in the same read.
            while (!text.ToString().Contains(expected) && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                text.Append(Encoding.ASCII.GetString(buffer, 0, read));
            return text.ToString();
        }

        internal static string Get(string mountPoint, string login, string password)
        {
            // Basic credentials are the Base64 of the ASCII text login, colon, password.
            var credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(login + ":" + password));
            // An empty mount point yields a request for "/", which the test uses to ask for the
            // source table rather than a stream.
            return string.Format("GET /{0} HTTP/1.0\r\nUser-Agent: NTRIP test\r\nAuthorization: Basic {1}\r\n\r\n", mountPoint, credentials);
        }

        [Fact]
        public void NtripClientWithItsAccountGetsTheServersData_AWrongPasswordIsRefused_TheSessionIsListedAndCounted()
        {
            var client = _hub.Login("<password>", new Callback());
            var settings = client.HubSettGet().HubSettings;
            // The period starts a minute before the test, so the session opened below falls inside
            // it.
            var period = new TimePeriod { Start = DateTime.Now.AddMinutes(-1) };
            try
            {
                // The caster is switched on before the source and the client account are added,
                // and both connect on the same caster port.
                settings.EnNtripCaster = true;
                client.HubSettSet(settings);
                client.NtripAdd(new NtripServer { Login = "BASE1", Password = "feed", Enabled = true });
                client.NtripAdd(new NtripAccount { Login = "surveyor", Password = "pw", Enabled = true });
                var port = Config.NtripCasterPort;

                using (var server = new TcpClient("127.0.0.1", port))
                using (var rover = new TcpClient("127.0.0.1", port))
                {
                    // Reading up to the first CR LF returns just the status line of the answer to
                    // the SOURCE request.
                    Assert.StartsWith("ICY 200 OK", Request(server, "SOURCE feed /BASE1\r\nSource-Agent: NTRIP test\r\n\r\n", "\r\n"));
                    Assert.StartsWith("ICY 200 OK", Request(rover, Get("BASE1", "surveyor", "pw"), "\r\n"));
                    // Once the rover is accepted on BASE1, the hub must report a subscriber on
                    // that mount point.
                    Assert.True(client.CheckNtripSubcriber("BASE1"));
                    // The server's Request has an empty marker, so it writes "corrections 1" and
                    // returns an empty string without reading. The rover's Request sends nothing
                    // and reads until "1" arrives. The concatenation therefore equals what the
                    // rover received, 13 bytes.
                    Assert.Equal("corrections 1", Request(server, "corrections 1", string.Empty) + Request(rover, string.Empty, "1"));

                    using (var intruder = new TcpClient("127.0.0.1", port))
                        Assert.StartsWith("HTTP/1.0 401", Request(intruder, Get("BASE1", "surveyor", "wrong"), "\r\n\r\n"));
                    using (var browser = new TcpClient("127.0.0.1", port))
                        Assert.Contains("STR;BASE1;", Request(browser, Get(string.Empty, "surveyor", "pw"), "ENDSOURCETABLE"));
                }
                // Waits until the hub notices that the rover has gone when the using block closed
                // it, before the session history is queried.
                HubFixture.Until(() => !client.CheckNtripSubcriber("BASE1"));
                // Finish is set after the disconnect so the period covers the whole session.
                period.Finish = DateTime.Now.AddMinutes(1);

                // Single also asserts that exactly one surveyor session is among the last ten, so
                // the refused login and the source-table request left none there.
                var session = client.GetLastClients(10).Single(c => c.Login == "surveyor");
                Assert.Equal("BASE1", session.MountPoint);
                Assert.False(session.Connected);
                // 13 is the length of "corrections 1", the only data relayed to the rover.
                Assert.Equal(13, session.Traffic);
                Assert.Equal(session.Uuid, client.GetNtripClients("surveyor", period).Single().Uuid);
                Assert.Equal(1, client.NtripClientStatistic(period).Single(s => s.Login == "surveyor").ConnectionCount);
                // A range starting where the test period ends must list no session, which shows
                // that the query filters by time.
                Assert.Empty(client.GetNtripClients("surveyor", new TimePeriod { Start = period.Finish, Finish = period.Finish.AddDays(1) }));

                // "Use password": the caster's password lets any login in, an account's does not.
                settings.UseAuth = true;
                settings.NtripPassword = "cast";
                client.HubSettSet(settings);
                // New connections are opened so that they meet the caster under the settings just
                // saved.
                using (var guest = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                using (var account = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                {
                    Assert.StartsWith("ICY 200 OK", Request(guest, Get("BASE1", "guest", "cast"), "\r\n"));
                    Assert.StartsWith("HTTP/1.0 401", Request(account, Get("BASE1", "surveyor", "pw"), "\r\n\r\n"));
                }
            }
            finally
            {
                // Both flags are reset on the settings object read at the start, so the hub
                // returns to its earlier state even after a failed assert.
                settings.UseAuth = false;
                settings.EnNtripCaster = false;
                client.HubSettSet(settings);
                client.Abort();
            }
        }

        [Fact]
        public void HubModeEchoesADatagramOnTheClientPointsPort()
        {
            using (var udp = new UdpClient())
            {
                // With a 10 second timeout, Receive throws instead of hanging when no echo comes
                // back.
                udp.Client.ReceiveTimeout = 10000;
                // No hub setting is changed first; the echo must answer on this fixed port as the
                // hub stands.
                udp.Send(new byte[] { 1, 2, 3 }, 3, "127.0.0.1", 48610);
                var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                // Only the payload is compared; the endpoint it came from is not checked.
                Assert.Equal(new byte[] { 1, 2, 3 }, udp.Receive(ref from));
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
                // The receiver account exists before the incoming service is switched on, so the
                // first dial-in can already be checked against it.
                client.RcAccountAdd(new RcAccountInfo { uuid = UUID.Random(), Login = "rover", Password = "secret", Enabled = true });
                settings.EnTcpIncoming = true;
                client.HubSettSet(settings);

                // Converse keeps answering the prompts with the wrong password until the hub hangs
                // up, and returns everything the hub said.
                var refused = Converse(Config.TcpIncomingPort, "rover", "wrong");
                // Splitting on the refusal text gives one more piece than there are refusals:
                // three refusals give four pieces, and 4 - 1 = 3.
                Assert.Equal(3, refused.Split(new[] { Constants.IncorrectAnswer }, StringSplitOptions.None).Length - 1);
                Assert.DoesNotContain(Constants.ConfirmAnswer, refused);

                // The folder is named after the port, so runs on different ports keep their
                // receiver files apart.
                var folder = Path.Combine(Path.GetTempPath(), "dialing" + Config.TcpIncomingPort);
                // The receiver is given the hub's address, the incoming port and the account
                // joined by colons, and dials in under the id DIAL01.
                receiver = HubFixture.StartReceiver("127.0.0.1:" + Config.TcpIncomingPort + ":rover:secret", folder, "DIAL01");
                ReceiverStaticInfo dialed = null;
                // The hub lists the dialed-in receiver under the id it reports, so the wait looks
                // it up by RcSettings.ID.
                HubFixture.Until(() => (dialed = client.ReceiverGetList().FirstOrDefault(r => r.RcSettings.ID == "DIAL01")) != null);
                Assert.NotNull(dialed);
                var pack = new ClientDataPacket { PackId = UUID.Random() };
                pack.Elements.Add(new ClientPackElement { inputValue = "print,/par/rcv/model" });
                // The command goes through the hub to the dialed-in receiver, and the first
                // element's output must come back as "TRX".
                Assert.Equal("TRX", client.ReceiverSendPack(dialed.uuid, pack).Elements[0].OutValue);

                // Killing the process drops its connection, and the hub must then remove the
                // receiver from its list.
                receiver.Kill();
                HubFixture.Until(() => client.ReceiverGetList().All(r => r.RcSettings.ID != "DIAL01"));
                Assert.DoesNotContain(client.ReceiverGetList(), r => r.RcSettings.ID == "DIAL01");
            }
            finally
            {
                // The receiver is null when setup failed before it started, and already exited
                // when the test body killed it.
                if (receiver != null && !receiver.HasExited) receiver.Kill();
                settings.EnTcpIncoming = false;
                client.HubSettSet(settings);
                client.Abort();
            }
        }
    }
}
