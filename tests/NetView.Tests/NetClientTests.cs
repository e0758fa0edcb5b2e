using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Windows.Threading;
using BraleTra.ServiceTypes;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// NetClient.Client logged in to the hub that HubFixture starts, over NetTcp as the hub
    /// administration's ClientPool does it, with its Data on a dispatcher thread of its own.
    /// </summary>
    [Collection("Hub")]
    public class NetClientTests
    {
        private readonly HubFixture _hub;

        public NetClientTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Closing a duplex channel hangs under Mono, aborted or not: the test aborts it and drops
        /// it before Dispose.
        /// </summary>
        internal class TestClient : Client, ITestClient
        {
            public readonly Dispatcher Dispatcher;

            public TestClient(Dispatcher dispatcher) : base(dispatcher)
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
        /// Mono's Dispatcher.Run pushes one frame shared by all threads, so that a second
        /// dispatcher thread fails: each thread pushes a frame of its own.
        /// </summary>
        internal static Dispatcher StartDispatcher()
        {
            Dispatcher dispatcher = null;
            var ready = new ManualResetEvent(false);
            new Thread(() =>
                {
                    dispatcher = Dispatcher.CurrentDispatcher;
                    ready.Set();
                    Dispatcher.PushFrame(new DispatcherFrame());
                }) { IsBackground = true }.Start();
            ready.WaitOne();
            return dispatcher;
        }

        /// <summary>
        /// Reads on the dispatcher's thread: what the read throws is thrown here, and a dispatcher
        /// that does not answer in 20 seconds fails the test.
        /// </summary>
        internal static T OnDispatcher<T>(Dispatcher dispatcher, Func<T> read)
        {
            var result = default(T);
            Exception error = null;
            var done = new ManualResetEvent(false);
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    try
                    {
                        result = read();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                }));
            Assert.True(done.WaitOne(20000), "The dispatcher did not answer.");
            if (error != null) throw new TargetInvocationException(error);
            return result;
        }

        internal interface ITestClient
        {
            bool Logged { get; }
            void Abort();
        }

        internal static TestClient Login(string password, Func<TestClient, bool> done)
        {
            return Login(dispatcher => new TestClient(dispatcher), password, done);
        }

        /// <summary>
        /// Logs in as the client does it, on a pool thread, each try with a new client until one is
        /// done: a slow try that logged in after all would be a second session calling back the same
        /// client. The other tries' clients are aborted once they log in.
        /// </summary>
        internal static T Login<T>(Func<Dispatcher, T> create, string password, Func<T, bool> done) where T : Client, ITestClient
        {
            var tries = new List<T>();
            T client = null;
            var endpoints = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints;
            Assert.True(HubFixture.Retrying(() =>
                {
                    var next = create(StartDispatcher());
                    tries.Add(next);
                    var address = endpoints.Cast<ChannelEndpointElement>().Single(e => e.Name == next.ClientBinding).Address;
                    next.Login(address.Authority, "ServiceClient", password);
                }, () => (client = tries.FirstOrDefault(done)) != null));
            foreach (var other in tries.Where(t => t != client))
            {
                var late = other;
                late.OnWcfClientLogged += (s, e) => late.Abort();
                if (late.Logged) late.Abort();
            }
            return client;
        }

        [Fact]
        public void SlotEditedThroughItsWrapperBringsTheReceiverIntoData_FileNumberAndFtpAccountThroughTheClient()
        {
            var client = Login("<password>", c => c.Logged);
            var slot = (ConnectionWpfWrapper)new ConnectionWpfWrapper(client).GetWrappersArrayFromServer()[1];
            try
            {
                slot.Edited = false;
                slot.SlotName = "NetClient test";
                Assert.True(slot.Edited);
                slot.Properties[ConnectionChannelType.TCP].Single(p => p.Name == Constants.AddressProperty).Value = "127.0.0.1";
                slot.Properties[ConnectionChannelType.TCP].Single(p => p.Name == Constants.PortProperty).Value = _hub.ReceiverPort.ToString();
                slot.EditSetting();
                var saved = new ConnectionWpfWrapper(client).GetWrappersArrayFromServer().Cast<ConnectionWpfWrapper>()
                                                            .Single(w => w.Connection.uuid == slot.Connection.uuid);
                Assert.Equal("NetClient test", saved.SlotName);
                Assert.Equal(_hub.ReceiverPort.ToString(), saved.Connection.Properties[Constants.PortProperty]);

                ClientDataReceiver receiver = null;
                HubFixture.Until(() => (receiver = OnDispatcher(client.Dispatcher, () => client.Data.Receivers.FirstOrDefault())) != null &&
                                       receiver.LastConnections != null);
                Assert.NotNull(receiver);
                Assert.Equal(HubFixture.ReceiverId, receiver.StaticInfo.RcSettings.ID);
                Assert.Contains(slot.Connection.uuid, receiver.LastConnections);
                Assert.Same(receiver, client.Data.FindReceiverByConnection(slot.Connection.uuid));
                var late = Login("<password>", c => c.Logged);
                HubFixture.Until(() => late.Data.FindReceiverByConnection(slot.Connection.uuid) != null);
                var seen = late.Data.FindReceiverByConnection(slot.Connection.uuid);
                // Stop on a channel that is gone logs in no more.
                var logins = 0;
                late.OnWcfClientLogged += (s, e) => logins++;
                late.WcfClient.Abort();
                Assert.True(System.Threading.Tasks.Task.Run(() => late.Stop()).Wait(20000));
                Assert.Equal(0, logins);
                late.Abort();
                Assert.True(seen != null && seen.StatusInfo.Connected);

                Assert.Equal(1, client.GetFileNumber(receiver.Uuid));

                var account = new FtpAccountWpfWrapper(client);
                account.FtpAccount.Name = "archive";
                account.AddSettingsToBase();
                var edit = new FtpAccountWpfWrapper((FtpAccountWpfWrapper)account.GetWrappersArrayFromServer()
                                                       .Single(w => ((FtpAccountWpfWrapper)w).FtpAccount.Uuid == account.FtpAccount.Uuid));
                edit.FtpAccount.Address = "ftp.example";
                edit.EditSetting();
                var read = account.GetWrappersArrayFromServer().Cast<FtpAccountWpfWrapper>().Single(w => w.FtpAccount.Uuid == account.FtpAccount.Uuid);
                Assert.Equal("archive", read.FtpAccount.Name);
                Assert.Equal("ftp.example", read.FtpAccount.Address);
                edit.DeleteSettingsFromBase();
                Assert.DoesNotContain(account.GetWrappersArrayFromServer().Cast<FtpAccountWpfWrapper>(), w => w.FtpAccount.Uuid == account.FtpAccount.Uuid);

                slot.Connection.Enabled = false;
                slot.EditSetting();
                HubFixture.Until(() => !receiver.StatusInfo.Connected);
                Assert.False(receiver.StatusInfo.Connected);
            }
            finally
            {
                slot.Connection.Enabled = false;
                slot.EditSetting();
                HubFixture.Until(() => client.WcfClient.ReceiverGetList().Length == 0);
                client.Abort();
            }
        }

        [Fact]
        public void RealTimeLoggingReportsToTheClientAndWritesTheReceiversMessages()
        {
            var client = Login("<password>", c => c.Logged);
            ConnectionSet slot = null;
            try
            {
                _hub.ConnectSlot(client.WcfClient, 5, out slot);
                var logs = Path.Combine(Path.GetTempPath(), "realtime" + Guid.NewGuid());
                client.StartRealTimeLogging(slot.uuid, new ScheduleJob { Path = logs, Prefics = "rt", Interval = 1, Messages = OutputMessages.Telneren });
                Assert.True(client.Data.IsStarted);
                HubFixture.Until(() => client.Data.Counter > 0 && client.Data.Statistic.Length > 0);
                client.StopRealTimeLogging();
                Assert.False(client.Data.IsStarted);
                Assert.True(client.Data.Counter > 0);
                Assert.Matches("^RT0[0-9A-F]{2},[0-9]+@[0-9A-F]{2}RD", File.ReadAllText(Directory.GetFiles(logs).Single()));
            }
            finally
            {
                if (slot != null)
                {
                    slot.Enabled = false;
                    client.WcfClient.ConnectEdit(slot);
                }
                client.Abort();
            }
        }

        [Fact]
        public void LoginWithAWrongPasswordLeavesTheClientWithoutAChannel()
        {
            // Each new client deletes the log it shares with the hub.
            var client = Login("wrong", c => File.Exists(NetClient.Log.LogFileName) &&
                                             File.ReadAllText(NetClient.Log.LogFileName).Contains("WrongLoginPassw"));
            try
            {
                Assert.Null(client.WcfClient);
                // News of a modem it does not know yet makes it ask the hub for the list, on a thread
                // of its own that logs the failure.
                client.ModemInfoUpdate(new[] { new BraleTra.ServiceTypes.Modem.ModemStatusInfo { UUID = UUID.Random() } });
                HubFixture.Until(() => File.ReadAllText(NetClient.Log.LogFileName).Contains("ScanModem"));
                Assert.Contains("ScanModem", File.ReadAllText(NetClient.Log.LogFileName));
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
