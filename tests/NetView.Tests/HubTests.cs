using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using BraleTra;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference1;
using FenvaFen.ServiceReference3;
using VelsaLix;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub as NetView starts it (Host, InitAsNetView), also in hub mode (InitAsNetHub, its
    /// incoming services on free ports), with its services as the test's App.config puts them,
    /// and a receiver stand-in on a free loopback port.
    /// </summary>
    public class HubFixture : IDisposable
    {
        public const string ReceiverId = "RC0042";
        /// <summary>
        /// 5000 bytes of i × 7 cut to a byte, so i = 37 gives 259, which becomes 3. Since 7 is odd,
        /// each run of 256 bytes holds every value once, and a shifted or misplaced block in a
        /// download shows up in the comparison.
        /// </summary>
        public readonly byte[] FileBytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
        public readonly Host Host;
        public readonly int ReceiverPort;
        private readonly Process _receiver;

        public HubFixture()
        {
            // The free ports go into Config before the Host is built and initialised.
            Config.TcpIncomingPort = FreePort();
            Config.NtripCasterPort = FreePort();
            Config.MobileIncomingPort = FreePort();
            // Each run starts with an empty hub: the database an earlier run left is removed.
            Config.AppName = typeof(HubFixture).Assembly.GetName().Name;
            // AppName is set before Db.FileName is read for the delete.
            File.Delete(BraleTra.Core.Db.FileName);
            Host = new Host(typeof(HubFixture).Assembly.GetName());
            Host.InitAsNetView();
            Host.InitAsNetHub();

            ReceiverPort = FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "receiver" + ReceiverPort);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "a.jps"), FileBytes);
            _receiver = StartReceiver(ReceiverPort.ToString(), folder, ReceiverId);
            Listening(ReceiverPort);
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped right
            // away, leaving the number for the caller to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A receiver stand-in: listening on a port, or dialing out ("host:port:login:password"),
        /// with start values of parameters ("path=value") besides its id and model.
        /// </summary>
        public static Process StartReceiver(string port, string folder, string id, params string[] values)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Receiver.exe");
            // With port 5000, id MAP01 and one value msg/PG=x this gives: 5000 "folder"
            // rcv/id=MAP01 rcv/model=TRX msg/PG=x, with the folder quoted so that spaces in it
            // survive.
            var args = string.Format("{0} \"{1}\" rcv/id={2} rcv/model=TRX", port, folder, id) + string.Concat(values.Select(v => " " + v));
            // Under Mono the exe is run by the mono command, with its quoted path put before the
            // arguments; elsewhere it is started directly, without the shell.
            var mono = Type.GetType("Mono.Runtime") != null;
            return Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false });
        }

        /// <summary>
        /// Waits until a receiver stand-in listens on the port.
        /// </summary>
        public static void Listening(int port)
        {
            Until(() =>
                {
                    try
                    {
                        // An accepted connection means the port is listening, and it is closed at
                        // once; a refused one throws SocketException and Until tries again.
                        using (new TcpClient("127.0.0.1", port)) return true;
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                });
        }

        /// <summary>
        /// A client subscribed to the receivers' statuses runs the test on the receiver that the
        /// slot brings; the slot is disabled after.
        /// </summary>
        public void OnReceiver(int slotIndex, Action<ClientPointClient, Callback, ReceiverStaticInfo> test)
        {
            var callback = new Callback();
            var client = Login("<password>", callback);
            // Null until ConnectSlot assigns it; an out argument is set as soon as ConnectSlot
            // assigns it, so the slot is disabled even when its wait for the receiver fails.
            ConnectionSet slot = null;
            try
            {
                // Subscribed before the slot is connected, so the test's callback gets the
                // receiver's first statuses.
                client.ReceiverStatusSubscribe();
                test(client, callback, ConnectSlot(client, slotIndex, out slot));
            }
            finally
            {
                if (slot != null)
                {
                    slot.Enabled = false;
                    client.ConnectEdit(slot);
                    // Waits until the hub lists no receiver, so the next test starts without one.
                    Until(() => client.ReceiverGetList().Length == 0);
                }
                client.Abort();
            }
        }

        public static void Until(Func<bool> done)
        {
            // Checks first and then sleeps 100 ms, at most 200 times, about 20 s in all; it
            // returns either way, so the caller's next assert is what fails on a timeout.
            for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(100);
        }

        public ClientPointClient Login(string password, Callback callback)
        {
            // Opened through Open, with the callback as the duplex channel's instance context and
            // the endpoint named in App.config.
            var client = Open(() => new ClientPointClient(new InstanceContext(callback), "NetTcpBinding_IClientPoint"));
            client.ClientLogin(UUID.Random(), "ServiceClient", password);
            client.ClientRedirect(UUID.Zero);
            return client;
        }

        /// <summary>
        /// Does what opens a channel to the hub until done turns true, giving each try two
        /// seconds, at most ten tries. Mono's NetTcp listener now and then leaves a new connection
        /// unanswered for good (races in its accept loop); another try gets through.
        /// </summary>
        public static bool Retrying(Action open, Func<bool> done)
        {
            // Ten tries, each polling done 20 times at 100 ms, so two seconds per try and about 20
            // s before false.
            for (int i = 0; i < 10; i++)
            {
                open();
                for (int j = 0; j < 20; j++)
                {
                    if (done()) return true;
                    Thread.Sleep(100);
                }
            }
            return false;
        }

        /// <summary>
        /// A channel to the hub, opened anew until it is open.
        /// </summary>
        public static T Open<T>(Func<T> create) where T : class, ICommunicationObject
        {
            T channel = null;
            Assert.True(Retrying(() =>
                {
                    // A channel left from an unsuccessful try is aborted before a new one is made.
                    if (channel != null) channel.Abort();
                    // opening is this try's own variable, so the thread opens this try's channel
                    // even after channel has been replaced.
                    var opening = channel = create();
                    // Opened on a background thread so that an Open which never returns blocks
                    // neither the retry loop nor the process's exit; its exception is dropped
                    // because success is read from State.
                    new Thread(() =>
                        {
                            try
                            {
                                opening.Open();
                            }
                            catch (Exception)
                            {
                            }
                        }) { IsBackground = true }.Start();
                }, () => channel.State == CommunicationState.Opened));
            return channel;
        }

        /// <summary>
        /// Points the slot at the receiver stand-in; the receiver the hub then finds on it.
        /// </summary>
        public ReceiverStaticInfo ConnectSlot(ClientPointClient client, int index, out ConnectionSet slot)
        {
            // The slot is handed out through slot before anything can fail, so callers can disable
            // it in their cleanup.
            slot = client.ConnectGetList().ConnectionSet[index];
            slot.Enabled = true;
            slot.Properties[Constants.AddressProperty] = "127.0.0.1";
            slot.Properties[Constants.PortProperty] = ReceiverPort.ToString();
            client.ConnectEdit(slot);
            ReceiverStaticInfo receiver = null;
            // The first receiver listed is taken, so the hub must have none left from earlier;
            // after about 20 s without one, the NotNull fails.
            Until(() => (receiver = client.ReceiverGetList().FirstOrDefault()) != null);
            Assert.NotNull(receiver);
            return receiver;
        }

        /// <summary>
        /// Runs GREIS commands on the receiver, each of which must succeed.
        /// </summary>
        public static void Send(ClientPointClient client, UUID receiver, params string[] commands)
        {
            // A random PackId; each command becomes one element, and every element of the reply
            // must carry ErrCode none.
            var pack = new ClientDataPacket { PackId = UUID.Random() };
            foreach (var command in commands) pack.Elements.Add(new ClientPackElement { inputValue = command });
            Assert.All(client.ReceiverSendPack(receiver, pack).Elements, e => Assert.Equal(PackElementErrCode.none, e.ErrCode));
        }

        public void Dispose()
        {
            _receiver.Kill();
            Host.Close();
        }
    }

    /// <summary>
    /// The client's side of the callbacks; keeps the receiver lists, the task news, the epochs,
    /// the receivers' events and the spectrum parts the hub sends.
    /// </summary>
    public class Callback : IClientPointCallback
    {
        /// <summary>
        /// One entry per ReceiverInfoUpdate call, with the batch kept as sent; the tests lock
        /// Updates and Tasks themselves when they read them.
        /// </summary>
        public readonly List<ReceiverStatusInfo[]> Updates = new List<ReceiverStatusInfo[]>();
        public readonly List<object> Tasks = new List<object>();
        private readonly List<object> _received = new List<object>();

        public T[] Received<T>()
        {
            lock (_received) return _received.OfType<T>().ToArray();
        }

        private void Add(IEnumerable<object> items)
        {
            lock (_received) _received.AddRange(items);
        }

        public void ReceiverInfoUpdate(ReceiverStatusInfo[] infoList) { lock (Updates) Updates.Add(infoList); }
        /// <summary>
        /// Callbacks that the tests do not read are left empty.
        /// </summary>
        public void ConnectForceRead(UUID connection, byte[] data) { }
        public void ConnectionKey(UUID key) { }
        /// <summary>
        /// A single epoch is wrapped in an array so that it goes through the same Add.
        /// </summary>
        public void ReceiverSatInfoUpdate(EpochInfo infoList) { Add(new[] { infoList }); }
        public void FileTaskInfoAdd(GroupTaskInfo fileTasks) { lock (Tasks) Tasks.Add(fileTasks); }
        public void FileTaskInfoUpdate(FileElement[] updatedInfo) { lock (Tasks) Tasks.Add(updatedInfo); }
        public void SubTaskInfoAdd(SubTaskUpdate subTask) { lock (Tasks) Tasks.Add(subTask); }
        /// <summary>
        /// SubTaskInfoUpdate spreads its array into Tasks, while FileTaskInfoUpdate keeps its array
        /// as one entry.
        /// </summary>
        public void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo) { lock (Tasks) Tasks.AddRange(updatedInfo); }
        public void ModemInfoUpdate(BraleTra.ServiceTypes.Modem.ModemStatusInfo[] infoList) { }
        public void ReceiverEventUpdate(ReceiverEventInfo[] events) { Add(events); }
        public void ReceiverEpochData(BraleTra.ServiceTypes.Messages.EpochData[] epochDataList) { Add(epochDataList); }
        public void RealTimeStatisticUpdate(string statistic, UUID connection) { }
        public void RealTimeExited(UUID connection) { }
        public void RealTimeStatusUpdate(string status, int counter, UUID connectionUuid) { }
        public void ReceiverSpectrumUpdate(SpectrumUpdate[] spectrumUpdates) { Add(spectrumUpdates); }
        public void NtripClientStatusUpdate(BraleTra.ServiceTypes.Ntrip.NtripClientUpdate[] ntripClientUpdate) { }
        public void NtripClientsAdded(BraleTra.ServiceTypes.Ntrip.NtripClient[] ntripClients) { }
        public void CasterEventUpdate(BraleTra.ServiceTypes.Ntrip.CasterEventInfo[] events) { }
        public void ConnectionsStatusUpdate(UUID uuid, ConnectionsState state, string message, DateTime time) { }
        public void ModemSpectrumUpdate(ModemSpectrumUpdate[] modemSpectrumUpdates) { Add(modemSpectrumUpdates); }
    }

    /// <summary>
    /// xUnit builds one HubFixture for every class marked [Collection("Hub")], hands it to their
    /// constructors, disposes it after the last one, and runs those classes one after another, not
    /// in parallel.
    /// </summary>
    [CollectionDefinition("Hub")]
    public class HubCollection : ICollectionFixture<HubFixture>
    {
    }

    [Collection("Hub")]
    public class HubTests
    {
        private readonly HubFixture _hub;

        public HubTests(HubFixture hub)
        {
            _hub = hub;
        }

        [Fact]
        public void ClientLogsInAndSeesTheTenSlots_WrongPasswordIsRefused()
        {
            var client = _hub.Login("<password>", new Callback());
            try
            {
                // Ten is the number of slots the hub lists to a client.
                Assert.Equal(10, client.ConnectGetList().ConnectionSet.Length);
            }
            finally
            {
                client.Abort();
            }

            // Opened but never logged in: the wrong password must fault with WrongLoginPassw in
            // its message, and the channel stays unusable for ConnectGetList.
            var intruder = HubFixture.Open(() => new ClientPointClient(new InstanceContext(new Callback()), "NetTcpBinding_IClientPoint"));
            try
            {
                var refused = Assert.ThrowsAny<FaultException>(() => intruder.ClientLogin(UUID.Random(), "ServiceClient", "wrong"));
                Assert.Contains("WrongLoginPassw", refused.Message);
                Assert.ThrowsAny<FaultException>(() => intruder.ConnectGetList());
            }
            finally
            {
                intruder.Abort();
            }
        }

        [Fact]
        public void ReceiverOnASlotAnswersCommandsAndGivesItsFiles_DisabledSlotDropsIt()
        {
            var callback = new Callback();
            var client = _hub.Login("<password>", callback);
            try
            {
                // Subscribed before the slot connects, so Updates holds the receiver's statuses.
                client.ReceiverStatusSubscribe();
                ConnectionSet slot;
                var receiver = _hub.ConnectSlot(client, 0, out slot);
                Assert.Equal(HubFixture.ReceiverId, receiver.RcSettings.ID);
                Assert.Equal("TRX", receiver.RcSettings.Model);
                HubFixture.Until(() => { lock (callback.Updates) return callback.Updates.Any(u => u.Any(s => s.uuid == receiver.uuid)); });
                // One status must name this receiver, list the slot as its connection's parent,
                // and count the one file, a.jps.
                lock (callback.Updates) Assert.Contains(callback.Updates, u => u.Any(s => s.uuid == receiver.uuid && s.ConnectionStatus[0].ParentUuid == slot.uuid && s.FileCount == 1));

                var pack = new ClientDataPacket { PackId = UUID.Random() };
                pack.Elements.Add(new ClientPackElement { inputValue = "set,/par/out/rate,42" });
                pack.Elements.Add(new ClientPackElement { inputValue = "print,/par/out/rate" });
                pack.Elements.Add(new ClientPackElement { inputValue = "print,/par/no/such" });
                // The three commands run in order: the set is seen by the print after it, which
                // gives "42", and the unknown parameter comes back as a receiver error with the
                // raw reply.
                var reply = client.ReceiverSendPack(receiver.uuid, pack);
                Assert.Equal(PackElementErrCode.none, reply.Elements[0].ErrCode);
                Assert.Equal("42", reply.Elements[1].OutValue);
                Assert.Equal(PackElementErrCode.receiver, reply.Elements[2].ErrCode);
                Assert.Contains("{2,,wrong 1st parameter}", reply.Elements[2].OutRaw);

                var file = client.ReceiverGetFiles(receiver.uuid, true).Single(f => f.Name == "a.jps");
                Assert.Equal(_hub.FileBytes.Length, file.Size);
                // FileDownloadCache yields the id of a stream that the hub serves the file from.
                var stream = client.FileDownloadCache(file.Uuid).streamUUID;
                var bytes = new MemoryStream();
                HubFixture.Until(() =>
                    {
                        // Each round opens a new stream channel and asks from bytes.Length on, so
                        // it resumes where the last round stopped, until the whole file size is
                        // held or Until's 20 s run out.
                        var streamClient = HubFixture.Open(() => new StreamPointClient("NetTcpBinding_IStreamPoint", "net.tcp://localhost:48611/StreamPoint"));
                        Stream data = null;
                        streamClient.DownloadStream(bytes.Length, stream, UUID.Zero, ref data);
                        data.CopyTo(bytes);
                        streamClient.Abort();
                        return bytes.Length >= file.Size;
                    });
                Assert.Equal(_hub.FileBytes, bytes.ToArray());
                Assert.True(client.IsProcessed(file.Uuid));

                slot.Enabled = false;
                client.ConnectEdit(slot);
                // Read right after the edit, with no wait: disabling the slot drops the receiver
                // at once.
                Assert.Empty(client.ReceiverGetList());
            }
            finally
            {
                client.Abort();
            }
        }

        /// <summary>
        /// What the hub keeps comes back when its stores are read anew from its database, as at a
        /// restart (of the same hub: Mono cannot open a second host on the ports), compacted
        /// before; NetView's start then adds no slots. The general settings are saved as their
        /// screen saves them, through the hub administration's client.
        /// </summary>
        [Fact]
        public void SlotAccountAndTemplateComeBackFromTheCompactedDatabase_NetViewAddsNoSlotsThen()
        {
            // Works on the hub in-process through Hub.Instance, beside a logged-in client.
            var hub = Hub.Instance;
            var slot = new ConnectionSet { uuid = UUID.Random(), Name = "kept", Properties = ConnectionSet.GetTcpDictionary() };
            var account = new RcAccountInfo { uuid = UUID.Random(), Login = "kept", Password = "secret", Enabled = true };
            var template = new TaskTemplate { TemplateId = Guid.NewGuid().ToString(), Name = "kept", Tasks = new[] { new TaskSettings { Type = TaskType.Save, OutputPath = "out" } } };
            hub.ConnectAdd(slot);
            hub.RcAccountAdd(account);
            hub.TaskTemplateAdd(template);
            var client = _hub.Login("<password>", new Callback());
            ConnectionSet used;
            try
            {
                hub.ExecuteTask(client.ReceiverGetFiles(_hub.ConnectSlot(client, 0, out used).uuid, true).Single(f => f.Name == "a.jps").Uuid, new UUID(template.TemplateId));
                HubFixture.Until(() => hub.TaskLogList(0, 0, null).Any(r => r.TaskDescription == "kept" && r.State != TaskStatus.Progress));
                // Slot 0 is disabled before the reload, so Init finds it off.
                used.Enabled = false;
                client.ConnectEdit(used);
                var admin = HubClientTests.Login();
                // As the general settings screen, only once the client's own read has come.
                HubFixture.Until(() => admin.HubParams.HubSettings != null);
                // Read anew through the admin's WCF client and then saved through
                // admin.HubSettSet, the way the settings screen saves; the wait after it confirms
                // the hub has them.
                var settings = admin.WcfClient.HubSettGet().HubSettings;
                settings.DefaultRawPath = "raw";
                settings.DefaultRawPaths = new[] { "raw", "spectra" };
                settings.SeparateBy = "%DATE%";
                settings.SeparateBySpectrum = "%RECEIVER_NAME%";
                admin.HubSettSet(settings);
                HubFixture.Until(() => hub.HubSettGet().HubSettings.SeparateBy == "%DATE%");
                admin.Abort();
                // The slot count before the reload, compared with the count after InitAsNetView
                // runs again.
                var slots = hub.ConnectGetList().ConnectionSet.Length;
                _hub.Host.CompressDb();
                // Init reloads the hub's stores from the compacted database.
                hub.Init();
                var loaded = hub.ConnectGetList().ConnectionSet.Single(c => c.uuid == slot.uuid);
                // NotSame shows the slot was loaded from the database and is not the object added
                // before.
                Assert.NotSame(slot, loaded);
                Assert.Equal(new[] { "kept", slot.Properties[Constants.PortProperty] }, new[] { loaded.Name, loaded.Properties[Constants.PortProperty] });
                Assert.Equal("secret", hub.RcAccountGetList().Single(a => a.uuid == account.uuid).Password);
                Assert.Equal("out", hub.TaskTemplatesGetList().Single(t => t.TemplateId == template.TemplateId).Tasks.Single().OutputPath);
                Assert.Contains(hub.TaskLogList(0, 0, new TaskFilter { ReceiverId = HubFixture.ReceiverId }), r => r.TaskDescription == "kept");
                settings = hub.HubSettGet().HubSettings;
                Assert.Equal(new[] { "raw", "%DATE%", "%RECEIVER_NAME%", "raw", "spectra" },
                             new[] { settings.DefaultRawPath, settings.SeparateBy, settings.SeparateBySpectrum }.Concat(settings.DefaultRawPaths));
                _hub.Host.InitAsNetView();
                Assert.Equal(slots, hub.ConnectGetList().ConnectionSet.Length);
            }
            finally
            {
                // The test's slot, account and template are removed from the shared hub; the hub
                // settings changed above stay as saved.
                hub.ConnectDelete(slot.uuid);
                hub.RcAccountDelete(account.uuid);
                hub.TaskTemplateDelete(new UUID(template.TemplateId));
                client.Abort();
            }
        }
    }
}
