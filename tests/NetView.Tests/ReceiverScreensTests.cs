/*
 * Tests that drive the hub through ClientPointClient calls the way the receiver screens do,
 * checking the receiver's replies by reading its parameters back with print commands. Every class
 * in the xunit collection "Hub" gets the same HubFixture, which supplies logins, receiver
 * processes, free ports and the Until polling helper. Tests that need a receiver already on a slot
 * go through OnReceiver with a slot index. The others log in their own client and abort it in a
 * finally block. Print sends one command and asserts that the receiver accepted it, so a rejected
 * command fails the test there and never returns text. Console is a remoting proxy for the script
 * runner's controller: it sends that controller's packets through the hub and records everything
 * else it is shown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Text;
using System.Threading;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using FenvaFen.ServiceReference1;
using NetClient;
using NetClient.ServiceTypesWpfWrapper;
using NetControlLibrary.ManualConsole;
using NetControlLibrary.Views;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// What the receiver screens send, through the hub to the receiver stand-in and back, as far as
    /// it runs without WPF: the connection slots of each channel type, parameter edits, port
    /// outputs, the console's Tcl scripts, the options and the receiver's settings.
    /// </summary>
    [Collection("Hub")]
    public class ReceiverScreensTests
    {
        /// <summary>
        /// One fixture instance, created by xunit for the "Hub" collection and shared by every test
        /// in it, so hub state left by one test is visible to the next.
        /// </summary>
        private readonly HubFixture _hub;

        public ReceiverScreensTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Passes the slot index through unchanged and drops the callback argument, for tests that
        /// need only the client and the receiver's static info. Tests that read callback updates
        /// call _hub.OnReceiver directly.
        /// </summary>
        private void OnReceiver(int slotIndex, Action<ClientPointClient, ReceiverStaticInfo> test)
        {
            _hub.OnReceiver(slotIndex, (client, callback, receiver) => test(client, receiver));
        }

        private static string Print(ClientPointClient client, UUID receiver, string command)
        {
            // A fresh PackId for each call, with one element whose input is the whole command
            // line, such as "print,/par/dev/ser/d/rate".
            var pack = new ClientDataPacket { PackId = UUID.Random() };
            pack.Elements.Add(new ClientPackElement { inputValue = command });
            var element = client.ReceiverSendPack(receiver, pack).Elements[0];
            // Checked before OutValue is read, so a receiver error shows up as this failed
            // assertion and not as a wrong value further on.
            Assert.Equal(PackElementErrCode.none, element.ErrCode);
            return element.OutValue;
        }

        /// <summary>
        /// A connection as the connection editor gives it (ConnectionWpfWrapper), of a type that
        /// shares the TCP properties.
        /// </summary>
        private static ConnectionSet Connection(ConnectionChannelType type, string address, int port)
        {
            // ChannelType is set in the initializer, so Properties[type] below reads the property
            // list of the chosen type. Single throws unless that list names Address and Port
            // exactly once each.
            var wrapper = new ConnectionWpfWrapper(new ConnectionSet { uuid = UUID.Random(), Enabled = true }, null) { ChannelType = type };
            wrapper.Properties[type].Single(p => p.Name == Constants.AddressProperty).Value = address;
            // The port is stored as text, as the editor keeps every property value.
            wrapper.Properties[type].Single(p => p.Name == Constants.PortProperty).Value = port.ToString();
            return (ConnectionSet)wrapper.GetSettingsFromWrapper();
        }

        [Fact]
        public void ConnectingThroughUdpAndTcpClientSlotsFindsTheReceiver_TheConnectionIsNoSlot()
        {
            var client = _hub.Login("<password>", new Callback());
            var tcpClientPort = HubFixture.FreePort();
            Process dialing = null;
            try
            {
                // The slot count before any forced connection, compared after the TCP client
                // connection to show that ConnectForce adds no slot.
                var slots = client.ConnectGetList().ConnectionSet.Length;

                // UDP aimed at the fixture's own receiver port, so the reply should carry
                // HubFixture.ReceiverId.
                var udp = Connection(ConnectionChannelType.UDP, "127.0.0.1", _hub.ReceiverPort);
                var reply = client.ConnectForce(udp);
                Assert.Equal(HubFixture.ReceiverId, reply.ReceiverStaticInfo.RcSettings.ID);
                // ParentUuid ties the live connection status back to the ConnectionSet that made
                // it.
                Assert.Equal(udp.uuid, reply.ConnectionStatus.ParentUuid);
                Assert.Equal("UDP", reply.ConnectionStatus.Info.Name);
                client.ConnectDisconnect(udp.uuid, false);
                // The disconnect takes effect after the call returns, so the test polls until the
                // hub's receiver list is empty.
                HubFixture.Until(() => client.ReceiverGetList().Length == 0);
                Assert.Empty(client.ReceiverGetList());

                var tcpClient = Connection(ConnectionChannelType.TCPCL, string.Empty, tcpClientPort);
                tcpClient.Name = "dialing receiver";
                // The folder is named by the free port, so runs with different ports don't share a
                // receiver folder.
                var folder = Path.Combine(Path.GetTempPath(), "tcpcl" + tcpClientPort);
                Directory.CreateDirectory(folder);
                // Started before ConnectForce, so the receiver is running when the connection is
                // made.
                dialing = HubFixture.StartReceiver("127.0.0.1:" + tcpClientPort, folder, "RC0043");
                reply = client.ConnectForce(tcpClient);
                Assert.Equal("RC0043", reply.ReceiverStaticInfo.RcSettings.ID);
                Assert.Equal("dialing receiver", reply.ConnectionStatus.Info.Name);
                Assert.Equal(CurrTermType.tcpcl.ToString(), reply.ConnectionStatus.TermPort);

                Assert.Equal(slots, client.ConnectGetList().ConnectionSet.Length);
                // As the receiver's status screen disconnects it: by the connection's own uuid.
                client.ConnectDisconnect(reply.ConnectionStatus.Uuid, false);
                // The receiver process is expected to end within 10 s once the hub drops its
                // connection.
                Assert.True(dialing.WaitForExit(10000));
            }
            finally
            {
                // Kills the process if an assertion failed first, so it does not outlive the test.
                if (dialing != null && !dialing.HasExited) dialing.Kill();
                client.Abort();
            }
        }

        [Fact]
        public void ParameterEditsAndPortOutputsChangeTheReceiver()
        {
            OnReceiver(9, (client, receiver) =>
                {
                    // A parameter it was not started with has FwBase's default, so the editor enables it.
                    Assert.Equal("cmd", Print(client, receiver.uuid, "print,/par/dev/ser/c/imode"));
                    // As PortOutput enables a correction set on a port, reads the port's list and
                    // disables it.
                    var set = new OutMsgSet(BaseCorrectionSet.dgps_rtcm_41_3);
                    // "dm,dev/ser/b" followed by the set's request for port "ser/b" at rate "1".
                    // The print below shows the receiver then outputs rtcm/41 at 1 and rtcm/3 at
                    // 10.
                    HubFixture.Send(client, receiver.uuid, "dm,dev/ser/b", set.BuildCustomRequest("ser/b", "1"));
                    Assert.Equal("/par/out/dev/ser/b={rtcm/41={1,0},rtcm/3={10,0}}", Print(client, receiver.uuid, "print,/par/out/dev/ser/b:on"));
                    // PortOutput, a WPF control, parses the list into these (read through); the set
                    // knows them as its own.
                    var messages = new List<OutMsg> { new OutMsg { Type = MessageType.rtcm, MsgID = "41", Rate = "1" }, new OutMsg { Type = MessageType.rtcm, MsgID = "3", Rate = "10" } };
                    double period;
                    // Both of the set's messages are present with their rates, so Compare succeeds
                    // and gives a period of 1.
                    Assert.True(set.Compare(messages, out period));
                    Assert.Equal(1, period);
                    // A list that lacks one of the set's messages is not the set.
                    Assert.False(set.Compare(messages.Take(1).ToList(), out period));
                    // The MSM set with 1230 sends RTCM 3 only.
                    Assert.Equal("rtcm3", OutMsgSet.GetDecoder(BaseCorrectionSet.rtk_rtcm3_all_sys_1230));

                    // "dm" with no request empties the port's output list, which the next print
                    // shows as {}.
                    HubFixture.Send(client, receiver.uuid, "dm,dev/ser/b");
                    Assert.Equal("/par/out/dev/ser/b={}", Print(client, receiver.uuid, "print,/par/out/dev/ser/b:on"));
                });
        }

        /// <summary>
        /// The console's side of a script run (IManualController): what it shows, and its packets
        /// to the receiver. A proxy, since a type of the tests that names NetControlLibrary's types
        /// loads that assembly before the proxies', which Mono's WCF then fails to read.
        /// </summary>
        private class Console : RealProxy
        {
            private readonly ClientPointClient _client;
            private readonly UUID _receiver;
            /// <summary>
            /// Written from the script runner's thread through Invoke and read by the test's
            /// polling thread through Out, so both sides lock it.
            /// </summary>
            private readonly List<string> _out = new List<string>();

            public Console(ClientPointClient client, UUID receiver)
                : base(typeof(ScriptExecute).Assembly.GetType("NetControlLibrary.ManualConsole.IManualController"))
            {
                _client = client;
                _receiver = receiver;
            }

            public string Out
            {
                // Joins under the lock, so the caller gets a snapshot that later calls cannot
                // change.
                get { lock (_out) return string.Join("\n", _out); }
            }

            public override IMessage Invoke(IMessage message)
            {
                // Every call made on the transparent proxy arrives here as a message, including
                // the runner's output calls.
                var call = (IMethodCallMessage)message;
                object result = null;
                switch (call.MethodName)
                {
                    case "SendManualPack":
                        // The hub's reply packet becomes the return value of SendManualPack, so
                        // the runner reads the receiver's answers from it.
                        result = _client.ReceiverSendPack(_receiver, (ClientDataPacket)call.Args[0]);
                        break;
                    default:
                        // Every other method must take at least one argument, with a string or
                        // null first. For OnEnter, "line " plus the argument is recorded instead,
                        // whatever its type.
                        lock (_out) _out.Add(call.MethodName == "OnEnter" ? "line " + call.Args[0] : (string)call.Args[0]);
                        break;
                }
                // No out arguments are returned. Void methods get a null result.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private static string RunScript(Console console, string script, string last)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, script);
            new ScriptExecute((IManualController)console.GetTransparentProxy()).ExecuteAsync(file, true);
            // Returns once the text contains `last`. Output shown after that point is not in the
            // returned string.
            HubFixture.Until(() => console.Out.Contains(last));
            return console.Out;
        }

        [Fact]
        public void ConsoleCommandGoesOnTheLockedConnection_SavedConfigurationRunsAsTclScript_AFailingScriptShowsItsError()
        {
            // Runs before ReceiverConfig.tcl is read from BraleTra.Config.ResourcesDirectoryName
            // below.
            global::NetView.Resources.Copy.Prepare();
            _hub.OnReceiver(7, (client, callback, receiver) =>
                {
                    // The GREIS commands screen takes a connection for its console and types on it.
                    Func<ReceiverStatusInfo> status = () =>
                        {
                            // Flattens every batch of status updates and takes the newest one for
                            // this receiver. It is null until one has arrived, which the Until
                            // below waits for.
                            lock (callback.Updates) return callback.Updates.SelectMany(u => u).LastOrDefault(s => s.uuid == receiver.uuid);
                        };
                    HubFixture.Until(() => status() != null);
                    // Single: the receiver is expected to have exactly one connection here.
                    var connection = status().ConnectionStatus.Single().Uuid;
                    // The receiver's replies go back to the console's client in a two-way callback,
                    // which Mono breaks: that client is dropped once it has typed.
                    var typing = _hub.Login("<password>", new Callback());
                    typing.ReceiverConnectLock(connection);
                    // The lock is applied asynchronously. Only after the mode reads Exclusively
                    // does the status report no channels.
                    HubFixture.Until(() => status().ConnectionStatus.Single().Mode == ConnectionBufferMode.Exclusively);
                    Assert.False(status().HasChannels);
                    // Raw bytes go straight onto the locked connection. The trailing newline ends
                    // the command.
                    typing.ReceiverConnectLockSend(connection, Encoding.ASCII.GetBytes("set,/par/dev/ser/d/rate,4800\n"));
                    // No reply is awaited on the typing client, so the pause gives the receiver
                    // time to apply the rate before that client is aborted.
                    Thread.Sleep(500);
                    typing.Abort();
                    // Released by the main client, not by the typing one, which has been aborted
                    // by now. The channels come back once the release takes effect.
                    client.ReceiverConnectRelease(connection, false);
                    HubFixture.Until(() => status().HasChannels);
                    Assert.Equal("4800", Print(client, receiver.uuid, "print,/par/dev/ser/d/rate"));

                    // The script as the parameters editor saves it: the template, then a block a
                    // tab, its lines "%key% set,key,value" sent with sendBlock.
                    var script = File.ReadAllText(Path.Combine(BraleTra.Config.ResourcesDirectoryName, "ReceiverConfig.tcl"))
                                     .Replace(" BOARD ", " \"B3\" ")
                                 + "\r\nputs \"Setup Serial ports...\"\r\nset commands \"\r\n"
                                 + "%/par/dev/ser/c/rate% set,/par/dev/ser/c/rate,57600\r\n"
                                 + "%/par/dev/ser/c/parity% set,/par/dev/ser/c/parity,\\\"E\\\"\r\n"
                                 + "\"\r\nputs [sendBlock $commands]\r\n"
                                 + "puts [send \"print,/par/dev/ser/c/rate\"]\r\n"
                                 + "\r\nputs \"Script finished\"\r\n";
                    var console = new Console(client, receiver.uuid);
                    // Waits for the script's last puts, so every sendBlock and send line has
                    // already run.
                    var output = RunScript(console, script, "Script finished");
                    Assert.Contains("Configuration saved from board B3", output);
                    // A line of the block's result, showing the %key% marker that the block line
                    // began with.
                    Assert.Contains("> %/par/dev/ser/c/parity% - ", output);
                    Assert.Contains("{none} {RE00557600}", output);
                    Assert.Equal("57600", Print(client, receiver.uuid, "print,/par/dev/ser/c/rate"));
                    Assert.Equal("\"E\"", Print(client, receiver.uuid, "print,/par/dev/ser/c/parity"));

                    // sendCommand is given one argument and the script then names an unknown
                    // command. The runner's output is awaited until Tcl's "while executing" trace
                    // appears.
                    var failing = RunScript(new Console(client, receiver.uuid), "#!/usr/bin/tcl\nputs [sendCommand \"print,/par/dev/ser/c/rate\"]\nnosuchcommand\n", "while executing");
                    // Tcl's argument-count error, followed by the runner's own stop message and
                    // the name of the failing command.
                    Assert.Contains("wrong # args", failing);
                    Assert.Contains("Stops by error", failing);
                    Assert.Contains("sendCommand", failing);
                });
        }

        [Fact]
        public void ConsoleCompletesTheTypedCommandFromTheFirmwareBase()
        {
            global::NetView.Resources.Copy.Prepare();
            // The full parameter tree built from FwBase.xml, which both completion roots below
            // offer after "print" or "set" and ",/".
            var tree = new NetFwBase.FwBaseBuilder(System.Xml.Linq.XDocument.Load(Path.Combine(BraleTra.Config.ResourcesDirectoryName, "FwBase.xml"))).FullTree;
            // As the console in the parameters view offers print and set of the tree's parameters.
            Func<string, DescendResult> complete = command => new PlaceHolder(new PlaceItem(new PlaceItemContent(string.Empty, new List<object>
                {
                    new PlaceItemContent("print", tree.Items) { SepB = ",/", SendOnSelect = false },
                    new PlaceItemContent("set", tree.Items) { SepB = ",/", SendOnSelect = false, SetValues = true }
                })) { Command = command, CPath = string.Empty }).Descend();

            var rate = complete("print,/par/dev/ser/a/ra");
            // A partial match on "ra": the selected tip's Replace is the whole completed command,
            // and the tip list includes "rate" with its tooltip.
            Assert.Equal(MatchRes.Part, rate.match);
            Assert.Equal("print,/par/dev/ser/a/rate", ((PlaceItem)rate.selectedHelpTip).Replace);
            Assert.Contains(rate.helpTip, item => item.Display == "rate" && item.ToolTip == "Baud rate");

            var value = complete("set,/par/dev/ser/a/parity,");
            // After the trailing comma, the "set" root, with SetValues, lists the parameter's
            // allowed values E, N and O in that order. The first one's Replace is the command with
            // "E" appended.
            Assert.Equal(new[] { "E", "N", "O" }, value.helpTip.Select(item => item.Display));
            Assert.Equal("set,/par/dev/ser/a/parity,E", value.helpTip[0].Replace);
        }

        [Fact]
        public void OptionsFromTheOptionsServiceAreLoadedIntoTheReceiver()
        {
            OnReceiver(8, (client, receiver) =>
                {
                    // A Guid in the folder name keeps each run's option files apart.
                    var folder = Path.Combine(Path.GetTempPath(), "options" + Guid.NewGuid());
                    Directory.CreateDirectory(folder);
                    // The file is named by the receiver's ID and serial, joined by "_". The empty
                    // middle line does not appear in what the service returns, which has two
                    // lines.
                    File.WriteAllLines(Path.Combine(folder, receiver.RcSettings.ID + "_" + receiver.RcSettings.Serial + ".jpo"),
                                       new[] { "%GLO%set,codedopt,GLO,1,1,0,311226", "", "%GAL%set,codedopt,GAL,0,1,1,150327" });
                    // Mono's settings provider reads the config of the program that runs the tests,
                    // not theirs: the setting takes the value of the tests' config here.
                    var settings = NetControlLibrary.Properties.Settings.Default;
                    var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/NetControlLibrary.Properties.Settings");
                    // Copies the value from the tests' config section into the settings object
                    // before its typed property is read on the next line.
                    settings["NetControlLibrary_OptionsService"] = section.Settings.Get("NetControlLibrary_OptionsService").Value.ValueXml.InnerText;
                    var address = new Uri(settings.NetControlLibrary_OptionsService);
                    var service = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" {1} \"{2}\"",
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OPTIONSSERVICE"), address.Port, folder)) { UseShellExecute = false });
                    try
                    {
                        // As the options screen asks the service.
                        var options = new OAFServiceInterfaceClient(new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = 120000 }, new EndpointAddress(address));
                        var request = new OAFService { machineid = receiver.RcSettings.ID, serialnumber = receiver.RcSettings.Serial };
                        LatestOAFResponse latest = null;
                        // Retries while the service is still starting: a CommunicationException
                        // counts as not ready yet, and any other exception ends the test.
                        HubFixture.Until(() =>
                            {
                                try
                                {
                                    latest = options.LatestOAF(new LatestOAF { LatestOAFRequest = new LatestOAFRequest { OAFService = request } });
                                    return true;
                                }
                                catch (CommunicationException)
                                {
                                    return false;
                                }
                            });
                        Assert.Equal(0, latest.LatestOAFResponseBODY.OAFReady);
                        var other = new OAFService { machineid = receiver.RcSettings.ID, serialnumber = "another" };
                        // The same machine ID with another serial finds no file, and OAFReady is
                        // then non-zero.
                        Assert.NotEqual(0, options.LatestOAF(new LatestOAF { LatestOAFRequest = new LatestOAFRequest { OAFService = other } }).LatestOAFResponseBODY.OAFReady);
                        var lines = options.DownloadLatestOAF(new DownloadLatestOAF { DownloadLatestOAFRequest = new DownloadLatestOAFRequest { OAFService = request } })
                                           .DownloadLatestOAFResponseBODY.OAFFile.root.options.Select(o => o.data).ToArray();
                        Assert.Equal(2, lines.Length);

                        // ViewReceiverOptions, a WPF control that Mono cannot create, makes each line an
                        // element (UploadOptions1) and parses the list (SendParamPack): read through. The
                        // packet it sends and the list it reads go through the hub here.
                        var pack = new ClientDataPacket { PackId = UUID.Random() };
                        foreach (var option in new[] { "GLO,1,1,0,311226", "GAL,0,1,1,150327", "broken" })
                            pack.Elements.Add(new ClientPackElement { inputValue = "set,codedopt," + option });
                        var sent = client.ReceiverSendPack(receiver.uuid, pack).Elements;
                        // Each element is answered on its own: the two valid options are accepted,
                        // while "broken" gets the receiver error code without failing the packet.
                        Assert.Equal(new[] { PackElementErrCode.none, PackElementErrCode.none, PackElementErrCode.receiver }, sent.Select(e => e.ErrCode).ToArray());
                        // Each set line maps to one entry. For example, "GLO,1,1,0,311226" becomes
                        // cur=1, purchased=1, leased=0 and date=311226. GAL is listed before GLO.
                        Assert.Equal("/par/opts={GAL={cur=0,purchased=1,leased=1,date=150327},GLO={cur=1,purchased=1,leased=0,date=311226}}",
                                     Print(client, receiver.uuid, "print,/par/opts:on"));
                    }
                    finally
                    {
                        // In finally, so the Python process ends even when an assertion fails.
                        service.Kill();
                    }
                });
        }

        [Fact]
        public void UserAndSiteSettingsAreSavedAsTheSettingsScreenEditsThem()
        {
            var client = NetClientTests.Login("<password>", c => c.Logged);
            try
            {
                // A random uuid that no receiver has, so the settings come back with their
                // defaults. The first assertion checks that nothing is protected yet.
                var receiver = UUID.Random();
                var user = (RcUserSettingsWpfWrapper)RcUserSettingsWpfWrapper.GetWrapperFromServerByUuid(client, receiver);
                Assert.DoesNotContain(user.ProtectedChannels, c => c.IsProtected);
                user.RcUserSettings.Name = "North site";
                user.RcUserSettings.ResourcePriority = RcResourcePriority.FileDownloading;
                user.ProtectedChannels.Single(c => c.Param == "/dev/ser/b").IsProtected = true;
                // Called after the flag is set on /dev/ser/b and before EditSetting saves the
                // settings.
                user.SetProtectedChannels();
                var template = UUID.Random();
                // Only AutoRunTemplates_b is set. The assertion below shows that AutoRunTemplates
                // stays empty, so the two lists are saved separately.
                user.RcUserSettings.AutoRunTemplates_b = new[] { template };
                user.EditSetting();

                var site = (RcSiteConfigurationWpfWrapper)RcSiteConfigurationWpfWrapper.GetWrapperFromServerByUuid(client, receiver);
                site.AntennaStatus = RcAntennaStatus.Moving.ToString();
                site.ProfilePath = "profile.xml";
                site.RcSiteConfiguration.AntennaType = "ANT1";
                site.EditSetting();

                // Both wrappers are fetched again from the server, so the assertions check what
                // was saved and not the local objects.
                user = (RcUserSettingsWpfWrapper)RcUserSettingsWpfWrapper.GetWrapperFromServerByUuid(client, receiver);
                Assert.Equal("North site", user.RcUserSettings.Name);
                Assert.Equal(RcResourcePriority.FileDownloading, user.RcUserSettings.ResourcePriority);
                Assert.Equal(new[] { "/dev/ser/b" }, user.ProtectedChannels.Where(c => c.IsProtected).Select(c => c.Param));
                Assert.Equal(new[] { template }, user.RcUserSettings.AutoRunTemplates_b);
                Assert.Empty(user.RcUserSettings.AutoRunTemplates);
                site = (RcSiteConfigurationWpfWrapper)RcSiteConfigurationWpfWrapper.GetWrapperFromServerByUuid(client, receiver);
                Assert.Equal(RcAntennaStatus.Moving.ToString(), site.AntennaStatus);
                Assert.Equal("profile.xml", site.ProfilePath);
                Assert.Equal("ANT1", site.RcSiteConfiguration.AntennaType);
            }
            finally
            {
                client.Abort();
            }
        }

        [Fact]
        public void ABaseNameIsTakenByOneBase_RoversSeeTheBases_DeletingAReceiverFreesIt()
        {
            var client = _hub.Login("<password>", new Callback());
            try
            {
                UUID first = UUID.Random(), second = UUID.Random();
                client.RcSettingsBaseRoverSave(first, new RcSettingsBaseRover
                    {
                        IsBase = true, BaseName = "Base 1", EnabledBaseCorrections = new[] { BaseCorrectionSet.dgps_rtcm_41_3 }
                    });
                // The name counts as taken only for receivers other than its owner. An unused name
                // is free for any receiver.
                Assert.True(client.CheckBaseName(first, "Base 1"));
                Assert.False(client.CheckBaseName(second, "Base 1"));
                Assert.True(client.CheckBaseName(second, "Base 2"));

                var rover = client.RcSettingsBaseRoverLoad(second);
                // The rover has no corrections of its own, but it lists the first base with that
                // base's corrections.
                Assert.Empty(rover.EnabledBaseCorrections);
                var firstBase = rover.Bases.Single(b => b.Uuid == first);
                Assert.Equal(new[] { BaseCorrectionSet.dgps_rtcm_41_3 }, firstBase.EnabledBaseCorrections);
                // A base's own list of bases leaves itself out.
                Assert.DoesNotContain(client.RcSettingsBaseRoverLoad(first).Bases, b => b.Uuid == first);

                // Deleting the first receiver's parameters frees "Base 1" for others and clears
                // its base flag.
                client.RcParamsDelete(first);
                Assert.True(client.CheckBaseName(second, "Base 1"));
                Assert.False(client.RcSettingsBaseRoverLoad(first).IsBase);
            }
            finally
            {
                client.Abort();
            }
        }
    }
}
