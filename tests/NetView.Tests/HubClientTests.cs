using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Text;
using System.Windows.Threading;
using BraleTra;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using NetClient.Subscribers;
using NetHubControls;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub administration's client (HubClient, as its ClientPool logs in), on the hub that
    /// HubFixture starts in hub mode: what it subscribes to reaches the views it hands it to.
    /// </summary>
    [Collection("Hub")]
    public class HubClientTests
    {
        private readonly HubFixture _hub;

        public HubClientTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Closing a duplex channel hangs under Mono: the test aborts it and drops it before
        /// Dispose.
        /// </summary>
        internal class TestHubClient : HubClient
        {
            public readonly Dispatcher Dispatcher;

            public TestHubClient(Dispatcher dispatcher) : base(dispatcher)
            {
                Dispatcher = dispatcher;
            }

            public bool Logged
            {
                get { return _wcfClient != null; }
            }

            public void Abort()
            {
                if (_wcfClient != null)
                    _wcfClient.Abort();
                _wcfClient = null;
                Dispose();
            }
        }

        /// <summary>
        /// A view of the task list and of the caster's clients: keeps what it is told.
        /// </summary>
        private class Subscriber : ITaskStatusSubscriber, INtripSubscriber
        {
            public readonly List<object> News = new List<object>();

            public T[] Received<T>()
            {
                lock (News) return News.OfType<T>().ToArray();
            }

            private void Add(params object[] items)
            {
                lock (News) News.AddRange(items);
            }

            public void FileTaskInfoAdd(GroupTaskInfo fileTasks) { Add(fileTasks); }
            public void FileTaskInfoUpdate(FileElement[] updatedInfo) { Add(updatedInfo); }
            public void SubTaskInfoAdd(SubTaskUpdate subTask) { Add(subTask); }
            public void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo) { Add(updatedInfo.Cast<object>().ToArray()); }
            public void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate) { Add(ntripClientUpdate.Cast<object>().ToArray()); }
            public void NtripClientAdded(NtripClient[] ntripClients) { Add(ntripClients.Cast<object>().ToArray()); }
            public void CasterEventUpdate(CasterEventInfo[] events) { Add(events.Cast<object>().ToArray()); }
        }

        private static string Request(NetworkStream stream, string request, string expected)
        {
            var bytes = Encoding.ASCII.GetBytes(request);
            stream.Write(bytes, 0, bytes.Length);
            var text = new StringBuilder();
            var buffer = new byte[1024];
            int read;
            while (!text.ToString().Contains(expected) && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                text.Append(Encoding.ASCII.GetString(buffer, 0, read));
            return text.ToString();
        }

        /// <summary>
        /// A HubClient logged in with the service account, as the ClientPool logs in.
        /// </summary>
        internal static TestHubClient Login()
        {
            var client = new TestHubClient(NetClientTests.StartDispatcher());
            var endpoints = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints;
            var address = endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == client.ClientBinding).Address;
            Assert.True(HubFixture.Retrying(() => client.Login(address.Authority, "ServiceClient", "<password>"), () => client.Logged));
            return client;
        }

        [Fact]
        public void TaskNewsAndTheCastersClientsWithTheirPositionsReachWhatSubscribed()
        {
            var client = Login();
            var hub = client.WcfClient;
            var settings = hub.HubSettGet().HubSettings;
            var subscriber = new Subscriber();
            ConnectionSet slot = null;
            try
            {
                client.TaskStatuseSubscribe(subscriber);
                client.NtripClientSubscribe(subscriber);

                var receiver = _hub.ConnectSlot(hub, 7, out slot);
                var file = hub.ReceiverGetFiles(receiver.uuid, true).Single(f => f.Name == "a.jps");
                var output = Path.Combine(Path.GetTempPath(), "hubclient" + HubFixture.FreePort());
                var template = new TaskTemplate { TemplateId = Guid.NewGuid().ToString(), Name = "hub client", Tasks = new[] { new TaskSettings { Type = TaskType.Save, OutputPath = output } } };
                hub.TaskTemplateAdd(template);
                hub.ExecuteTask(file.Uuid, new UUID(template.TemplateId));
                HubFixture.Until(() => subscriber.Received<FileElement[]>().Any());
                Assert.Equal(HubFixture.ReceiverId, subscriber.Received<GroupTaskInfo>().Single().ReceiverId);
                Assert.Contains(subscriber.Received<SubTaskUpdate>(), s => s.FileUuid == file.Uuid && s.Type == SubTaskType.Storing);
                Assert.Equal(_hub.FileBytes, File.ReadAllBytes(Path.Combine(output, "a.jps")));

                settings.EnNtripCaster = true;
                hub.HubSettSet(settings);
                hub.NtripAdd(new NtripServer { Login = "HUBMP", Password = "feed", Enabled = true });
                hub.NtripAdd(new NtripAccount { Login = "hubrover", Password = "pw", Enabled = true });
                using (var rover = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                {
                    var stream = rover.GetStream();
                    stream.ReadTimeout = 20000;
                    var credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes("hubrover:pw"));
                    Assert.StartsWith("ICY 200 OK", Request(stream, "GET /HUBMP HTTP/1.0\r\nAuthorization: Basic " + credentials + "\r\n\r\n", "\r\n"));
                    Request(stream, "$GPGGA,150106.00,5553.8125798,N,03725.4132076,E,1,15,1.5,0.0,M,363.252,M,,*54\r\n", string.Empty);
                    HubFixture.Until(() => subscriber.Received<NtripClientUpdate>().Any() &&
                                           NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Any(p => p.Login == "hubrover")));
                    var point = NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Single(p => p.Login == "hubrover").Point);
                    Assert.Equal(55.8969, point.Y, 4);
                    Assert.Equal(37.4236, point.X, 4);
                    var session = subscriber.Received<NtripClient>().Single(c => c.Login == "hubrover");
                    Assert.Equal("HUBMP", session.CurrentMountPoint);
                    Assert.Contains(subscriber.Received<NtripClientUpdate>(), u => u.Uuid == session.Uuid && u.Connected && u.Solution == NmeaSolution.StandAlone);

                    // A sentence without a position takes the rover off the map.
                    Request(stream, "$GPGGA,150107.00,,,,,0,0,,,M,,M,,*61\r\n", string.Empty);
                    HubFixture.Until(() => NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Count == 0));
                    Assert.Equal(0, NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Count));
                }
            }
            finally
            {
                settings.EnNtripCaster = false;
                hub.HubSettSet(settings);
                if (slot != null)
                {
                    slot.Enabled = false;
                    hub.ConnectEdit(slot);
                    HubFixture.Until(() => hub.ReceiverGetList().Length == 0);
                }
                client.Abort();
            }
        }
    }
}
