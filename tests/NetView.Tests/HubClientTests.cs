/*
 * Drives the hub administration's client against the shared hub and checks what reaches its views
 * and its data. The tests cover caster clients and their GGA positions, an account's limits and
 * RTCM errors from the caster, and a receiver's position taken from its own message. Each test
 * logs a TestHubClient in and works the hub through its WcfClient or the editors' wrappers. It
 * talks to the caster over raw TCP as a source or a rover, and polls with HubFixture.Until,
 * reading the client's Data on its dispatcher. Hub settings are read at the start and written back
 * with the caster off in finally, where the client is also aborted, so the next test in the
 * collection finds the hub as it was.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Windows.Threading;
using BraleTra;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Ntrip;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetClient.Subscribers;
using NetHubControls;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub administration's client (HubClient, as its ClientPool logs in), on the hub that
    /// HubFixture starts in hub mode: what it subscribes to reaches the views it hands it to (the
    /// task news in TaskTests).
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
        internal class TestHubClient : HubClient, NetClientTests.ITestClient
        {
            /// <summary>
            /// Kept so that reads of the client's Data can be marshalled onto the same dispatcher
            /// the client was built with.
            /// </summary>
            public readonly Dispatcher Dispatcher;

            public TestHubClient(Dispatcher dispatcher) : base(dispatcher)
            {
                Dispatcher = dispatcher;
            }

            /// <summary>
            /// True as soon as the base class holds a WCF client; Abort clears it, so Logged is
            /// false afterwards, and Login is given this as its test of a finished login.
            /// </summary>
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
        internal class Subscriber : ITaskStatusSubscriber, INtripSubscriber
        {
            /// <summary>
            /// Every callback's items, in arrival order; Add and Received both lock on this list,
            /// since callbacks may come on another thread than the test's reads.
            /// </summary>
            public readonly List<object> News = new List<object>();

            public T[] Received<T>()
            {
                // Filters by type and copies under the lock, so the returned array stays fixed
                // while news keeps coming; when nothing of T has come it is an empty array, never
                // null.
                lock (News) return News.OfType<T>().ToArray();
            }

            private void Add(params object[] items)
            {
                lock (News) News.AddRange(items);
            }

            public void FileTaskInfoAdd(GroupTaskInfo fileTasks) { Add(fileTasks); }
            public void FileTaskInfoUpdate(FileElement[] updatedInfo) { Add(updatedInfo); }
            public void SubTaskInfoAdd(SubTaskUpdate subTask) { Add(subTask); }
            /// <summary>
            /// Array callbacks are spread with Cast so that each update is an item of its own, and
            /// Received&lt;T&gt; finds it by the element's type.
            /// </summary>
            public void SubTaskInfoUpdate(SubTaskUpdate[] updatedInfo) { Add(updatedInfo.Cast<object>().ToArray()); }
            public void NtripClientStatusUpdate(NtripClientUpdate[] ntripClientUpdate) { Add(ntripClientUpdate.Cast<object>().ToArray()); }
            public void NtripClientAdded(NtripClient[] ntripClients) { Add(ntripClients.Cast<object>().ToArray()); }
            public void CasterEventUpdate(CasterEventInfo[] events) { Add(events.Cast<object>().ToArray()); }
        }


        /// <summary>
        /// A HubClient logged in with the service account, as the ClientPool logs in.
        /// </summary>
        internal static TestHubClient Login()
        {
            // Built through NetClientTests.Login with a factory for TestHubClient and with Logged
            // as the sign that the login is done.
            return NetClientTests.Login(dispatcher => new TestHubClient(dispatcher), "<password>", client => client.Logged);
        }

        /// <summary>
        /// Shorthand for NetClientTests.OnDispatcher on the client's own dispatcher, used for reads
        /// of client.Data.
        /// </summary>
        private static T OnDispatcher<T>(TestHubClient client, Func<T> read)
        {
            return NetClientTests.OnDispatcher(client.Dispatcher, read);
        }

        [Fact]
        public void TheCastersClientsWithTheirPositionsReachWhatSubscribed()
        {
            var client = Login();
            var hub = client.WcfClient;
            // The settings are read once, and this same object turns the caster on and, in
            // finally, off again, so every other setting is written back as it was read.
            var settings = hub.HubSettGet().HubSettings;
            var subscriber = new Subscriber();
            try
            {
                // Subscribed before the caster is enabled and before the rover connects, so the
                // rover's first news already reaches the subscriber.
                client.NtripClientSubscribe(subscriber);

                settings.EnNtripCaster = true;
                hub.HubSettSet(settings);
                // A source account for mount point HUBMP and a rover account; the rover logs into
                // HUBMP with the latter.
                hub.NtripAdd(new NtripServer { Login = "HUBMP", Password = "feed", Enabled = true });
                hub.NtripAdd(new NtripAccount { Login = "hubrover", Password = "pw", Enabled = true });
                using (var rover = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                {
                    var stream = rover.GetStream();
                    // A read blocks for at most 20 s, so a caster that never answers fails the
                    // test instead of hanging it.
                    stream.ReadTimeout = 20000;
                    Assert.StartsWith("ICY 200 OK", IncomingTests.Request(stream, IncomingTests.Get("HUBMP", "hubrover", "pw"), "\r\n"));
                    // GGA latitude 5553.8125798 is 55 degrees and 53.8125798 minutes: 55 +
                    // 53.8125798 / 60 ≈ 55.8969; longitude 03725.4132076 gives 37 + 25.4132076 /
                    // 60 ≈ 37.4236, the values asserted below.
                    IncomingTests.Request(stream, "$GPGGA,150106.00,5553.8125798,N,03725.4132076,E,1,15,1.5,0.0,M,363.252,M,,*54\r\n", string.Empty);
                    // Waits both for the subscriber's status update and for the point on the
                    // client's map; Until gives up silently after about 20 s, so the Single and
                    // the asserts that follow are what fail when nothing came.
                    HubFixture.Until(() => subscriber.Received<NtripClientUpdate>().Any() &&
                                           NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Any(p => p.Login == "hubrover")));
                    var point = NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Single(p => p.Login == "hubrover").Point);
                    // On the map the point's Y is the latitude and X the longitude, compared to
                    // four decimals.
                    Assert.Equal(55.8969, point.Y, 4);
                    Assert.Equal(37.4236, point.X, 4);
                    // West and south are negative on the map, and the rover's track keeps its
                    // sentences.
                    const string southWest = "$GPGGA,150107.00,3351.6000,S,15112.6000,W,1,15,1.5,0.0,M,363.252,M,,*54";
                    // 3351.6000 S gives -(33 + 51.6 / 60) = -33.86, and 15112.6000 W gives -(151 +
                    // 12.6 / 60) = -151.21.
                    IncomingTests.Request(stream, southWest + "\r\n", string.Empty);
                    // It is the same rover, so the point stays single and its track grows to the
                    // two sentences sent.
                    HubFixture.Until(() => NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Single().Track.Count == 2));
                    var track = NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Single());
                    Assert.Equal(-33.86, track.Point.Y, 4);
                    Assert.Equal(-151.21, track.Point.X, 4);
                    Assert.Equal(southWest, track.Track.Last());
                    // The rover's session, reported through NtripClientAdded and found by login;
                    // its Uuid ties the status updates to it.
                    var session = subscriber.Received<NtripClient>().Single(c => c.Login == "hubrover");
                    Assert.Equal("HUBMP", session.CurrentMountPoint);
                    // The client's position in the sentence's order, latitude first, as the clients'
                    // grid reads it.
                    Assert.Contains(subscriber.Received<NtripClientUpdate>(), u => u.Uuid == session.Uuid && u.Connected && u.Solution == NmeaSolution.StandAlone &&
                                                                                   Math.Abs(u.Position.X - 55.8969) < 1e-4 && Math.Abs(u.Position.Y - 37.4236) < 1e-4);

                    // A sentence without a position takes the rover off the map.
                    IncomingTests.Request(stream, "$GPGGA,150107.00,,,,,0,0,,,M,,M,,*61\r\n", string.Empty);
                    HubFixture.Until(() => NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Count == 0));
                    // Checked again because Until does not fail by itself.
                    Assert.Equal(0, NetClientTests.OnDispatcher(client.Dispatcher, () => client.Data.GgaPoints.Count));
                }
            }
            finally
            {
                // Turns the caster off whatever the outcome, then aborts the client rather than
                // closing it.
                settings.EnNtripCaster = false;
                hub.HubSettSet(settings);
                client.Abort();
            }
        }

        [Fact]
        public void CasterAccountsKeepTheLimitsTheirEditorsSave_TheCasterHoldsToThem_ACorruptedRtcmMessageIsAnErrorUntilCleared()
        {
            var client = Login();
            var hub = client.WcfClient;
            var settings = hub.HubSettGet().HubSettings;
            // The editors' wrappers for a source and a rover account, built on this client;
            // AddSettingsToBase saves what was set on them.
            var server = new NtripServerWpfWrapper(client);
            var account = new NtripAccountWpfWrapper(client);
            try
            {
                settings.EnNtripCaster = true;
                hub.HubSettSet(settings);
                server.NtripAccount.Login = "LIMITMP";
                server.NtripAccount.Password = "feed";
                server.NtripAccount.Enabled = true;
                // ConnectCount checked with the value 1 is the limit that the second rover meets
                // below.
                var count = ((NtripAccount)server.NtripAccount).NtripOptions.ConnectCount;
                count.Option.Checked = true;
                count.Value = 1;
                server.AddSettingsToBase();
                account.NtripAccount.Login = "limited";
                account.NtripAccount.Password = "pw";
                account.NtripAccount.Enabled = true;
                account.AddSettingsToBase();
                // Read back anew from the hub, so the asserts check the limit as it was saved, not
                // the wrapper that was just edited.
                var listed = server.GetWrappersArrayFromServer().Cast<NtripServerWpfWrapper>().Single(w => w.NtripAccount.Login == "LIMITMP");
                Assert.True(((NtripAccount)listed.NtripAccount).NtripOptions.ConnectCount.Option.Checked);
                Assert.Equal(1, ((NtripAccount)listed.NtripAccount).NtripOptions.ConnectCount.Value);

                using (var source = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                {
                    var feed = source.GetStream();
                    feed.ReadTimeout = 20000;
                    // A source connects to LIMITMP first, so the rovers have a mount point to
                    // join; its stream stays open for the RTCM bytes sent later.
                    Assert.StartsWith("ICY 200 OK", IncomingTests.Request(feed, "SOURCE feed /LIMITMP\r\n\r\n", "\r\n"));
                    using (var first = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                    using (var second = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                    {
                        first.GetStream().ReadTimeout = second.GetStream().ReadTimeout = 20000;
                        Assert.StartsWith("ICY 200 OK", IncomingTests.Request(first.GetStream(), IncomingTests.Get("LIMITMP", "limited", "pw"), "\r\n"));
                        // The mount point takes one client at a time.
                        Assert.StartsWith("HTTP/1.0 401", IncomingTests.Request(second.GetStream(), IncomingTests.Get("LIMITMP", "limited", "pw"), "\r\n\r\n"));
                    }
                    // Waits until the mount point has no client left after both rover sockets
                    // closed, so the third rover below is refused for the expired account, not for
                    // the one-client limit.
                    HubFixture.Until(() => !hub.CheckNtripSubcriber("LIMITMP"));

                    // The account expired in an edited copy, as its editor saves it; the listed one
                    // keeps its options until read again.
                    var shown = account.GetWrappersArrayFromServer().Cast<NtripAccountWpfWrapper>().Single(w => w.NtripAccount.Login == "limited");
                    // A copy of the listed wrapper, so the edit and its save leave shown
                    // untouched, as the next assert checks.
                    var edit = new NtripAccountWpfWrapper(shown);
                    var expiry = ((NtripAccount)edit.NtripAccount).NtripOptions.ExpirDate;
                    expiry.Option.Checked = true;
                    // Yesterday in UTC, so the account is already expired when it is saved.
                    expiry.Value = DateTime.UtcNow.AddDays(-1);
                    edit.EditSetting();
                    Assert.False(((NtripAccount)shown.NtripAccount).NtripOptions.ExpirDate.Option.Checked);
                    using (var third = new TcpClient("127.0.0.1", Config.NtripCasterPort))
                    {
                        third.GetStream().ReadTimeout = 20000;
                        Assert.StartsWith("HTTP/1.0 401", IncomingTests.Request(third.GetStream(), IncomingTests.Get("LIMITMP", "limited", "pw"), "\r\n\r\n"));
                    }

                    // An empty RTCM 3 message with its CRC, then a message 1005 whose CRC is wrong.
                    var rtcm = new byte[] { 0xD3, 0x00, 0x00, 0x47, 0xEA, 0x4B, 0xD3, 0x00, 0x02, 0x3E, 0xD0, 0x00, 0x00, 0x00 };
                    // Written on the source's stream, so the corrupted message is charged to
                    // LIMITMP.
                    feed.Write(rtcm, 0, rtcm.Length);
                    HubFixture.Until(() => OnDispatcher(client, () => client.Data.Events.Count) > 0);
                    // Single: the one corrupted message gives exactly one event, and its Message
                    // carries the message's number.
                    var error = OnDispatcher(client, () => client.Data.Events.Single());
                    Assert.Equal(EventCode.NTR_RTCM_MSG_CORRUPTED, error.Code);
                    Assert.Equal("LIMITMP", error.Login);
                    Assert.Equal("1005", error.Message);
                    // ClearEvents empties the client's event list, so the count read right after
                    // it is 0.
                    client.Data.ClearEvents();
                    Assert.Equal(0, OnDispatcher(client, () => client.Data.Events.Count));
                }
            }
            finally
            {
                settings.EnNtripCaster = false;
                hub.HubSettSet(settings);
                // Deletes both accounts by login from the rover and source lists, so the shared
                // hub keeps neither for later tests.
                foreach (var added in hub.NtripGetList().Concat(hub.NtripServerGetList()).Where(a => a.Login == "limited" || a.Login == "LIMITMP"))
                    hub.NtripDelete(added);
                client.Abort();
            }
        }

        [Fact]
        public void AReceiversPositionFromItsGeodeticMessageComesToTheMapsReceivers()
        {
            var client = Login();
            var hub = client.WcfClient;
            // A port and a folder of its own, named after the port and kept apart from the
            // fixture's receiver.
            var port = HubFixture.FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "map" + port);
            Directory.CreateDirectory(folder);
            // 0.9755 and 0.6536 radians.
            var receiver = HubFixture.StartReceiver(port.ToString(), folder, "MAP01", "msg/PG=0.9755,0.6536,150.5,0.01,1");
            // Slot 8 of the ten, not the slot 0 that the fixture's receiver tests take.
            var slot = hub.ConnectGetList().ConnectionSet[8];
            try
            {
                HubFixture.Listening(port);
                slot.Enabled = true;
                slot.Properties[Constants.AddressProperty] = "127.0.0.1";
                slot.Properties[Constants.PortProperty] = port.ToString();
                hub.ConnectEdit(slot);
                // Waits past the receiver's arrival until its latitude is non-zero, that is, until
                // its geodetic message has been read.
                HubFixture.Until(() => hub.ReceiverGetList().Any(r => r.RcSettings.ID == "MAP01" && r.RcSettings.GeoPoint.LatDouble != 0));
                // The client is asked to update its receiver info before its Data is read on the
                // dispatcher.
                client.UpdateReceiverInfo();
                var position = OnDispatcher(client, () => client.Data.Receivers.Where(r => r.StaticInfo.RcSettings.ID == "MAP01")
                                                                 .Select(r => r.StaticInfo.RcSettings.GeoPoint).FirstOrDefault());
                Assert.NotNull(position);
                Assert.Equal(55.892, position.LatDouble, 4);
                Assert.Equal(37.4485, position.LonDouble, 4);
                Assert.Equal("150.5", position.Alt);
            }
            finally
            {
                // The slot is disabled and the receiver's departure awaited before the process is
                // killed, so the hub drops the receiver through its slot.
                slot.Enabled = false;
                hub.ConnectEdit(slot);
                HubFixture.Until(() => hub.ReceiverGetList().All(r => r.RcSettings.ID != "MAP01"));
                receiver.Kill();
                client.Abort();
            }
        }
    }
}
