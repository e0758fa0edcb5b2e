/*
 * Checks a receiver's log files and the hub's auto-run templates through NetClient.Client and
 * LogFilesUtilities. OnReceiver builds each test's setup: a free port, a temporary folder, a
 * receiver process started with a given id, a logged-in TestClient, and slot 7 pointed at that
 * port. It waits for the hub to list the receiver and sets the messages it sends, then passes the
 * client, receiver info and folder to the test. Its finally block disables the slot, kills the
 * process and waits until the hub lists no receivers. Frames parses a raw log file from that
 * folder, and File looks up one file in the hub's listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.Core.Rc;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using NetControlLibrary;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The receiver's files as the files screen handles them through NetClient.Client: its log
    /// files A and B (LogFilesUtilities) and the files removed; the hub's auto-run templates, as
    /// the receiver settings mark them, on a file the receiver has finished logging.
    /// </summary>
    [Collection("Hub")]
    public class ReceiverFilesTests
    {
        /// <summary>
        /// The hub from the "Hub" collection fixture, shared with the other test classes.
        /// </summary>
        private readonly HubFixture _hub;

        public ReceiverFilesTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// A receiver stand-in of its own (its folder holds its files) on slot 7, logged in through
        /// NetClient.Client; it sends satellites 3 and 17 and their pseudoranges.
        /// </summary>
        private void OnReceiver(string id, Action<NetClientTests.TestClient, ReceiverStaticInfo, string> test)
        {
            // A fresh port per call. The folder is named after it, so each receiver writes into a
            // folder of its own.
            var port = HubFixture.FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "files" + port);
            Directory.CreateDirectory(folder);
            var receiver = HubFixture.StartReceiver(port.ToString(), folder, id);
            var client = NetClientTests.Login("<password>", c => c.Logged);
            // The slot is read from the hub's list, changed in place, and written back with
            // ConnectEdit both here and in the finally block.
            var slot = client.WcfClient.ConnectGetList().ConnectionSet[7];
            try
            {
                slot.Enabled = true;
                slot.Properties[Constants.AddressProperty] = "127.0.0.1";
                slot.Properties[Constants.PortProperty] = port.ToString();
                client.WcfClient.ConnectEdit(slot);
                ReceiverStaticInfo rc = null;
                // Waits until the hub lists a receiver that reports the given id, and keeps its
                // info for the test.
                HubFixture.Until(() => (rc = client.WcfClient.ReceiverGetList().FirstOrDefault(r => r.RcSettings.ID == id)) != null);
                // The message settings are sent before the test runs, so the log contents the
                // tests assert on are known in advance.
                HubFixture.Send(client.WcfClient, rc.uuid, "set,/par/msg/SI,{3,17}", "set,/par/msg/RC,{0.07,0.075}");
                test(client, rc, folder);
            }
            finally
            {
                slot.Enabled = false;
                client.WcfClient.ConnectEdit(slot);
                receiver.Kill();
                HubFixture.Until(() => client.WcfClient.ReceiverGetList().Length == 0);
                client.Abort();
            }
        }

        /// <summary>
        /// The messages of a log file: two id characters, three hex digits of length, the body.
        /// </summary>
        private static IEnumerable<MessageData> Frames(byte[] log)
        {
            // A frame needs its five header bytes; a body shorter than its stated length is cut
            // off by Take. For a header whose length field is "00A", the length is 10 and the next
            // frame starts at i + 15.
            for (int i = 0; i + 5 <= log.Length;)
            {
                // The three length characters are parsed as hex, and anything that is not hex
                // throws a FormatException.
                var length = Convert.ToInt32(Encoding.ASCII.GetString(log, i + 2, 3), 16);
                yield return new MessageData { MessageId = Encoding.ASCII.GetString(log, i, 2), Data = log.Skip(i + 5).Take(length).ToArray() };
                i += 5 + length;
            }
        }

        /// <summary>
        /// This method hides System.IO.File inside the class, which is why file reads below spell
        /// out System.IO.File. It returns null when the name is not listed.
        /// </summary>
        private static FileElement File(NetClientTests.TestClient client, UUID receiver, string name)
        {
            return client.WcfClient.ReceiverGetFiles(receiver, true).SingleOrDefault(f => f.Name == name);
        }

        [Fact]
        public void LogFilesStartStopAndContinueWritingTheReceiversMessages_FilesAreRemoved()
        {
            OnReceiver("LOGS01", (client, rc, folder) =>
                {
                    LogFilesUtilities.StartFileACommand(client, rc.uuid, "site", 5, 1);
                    HubFixture.Until(() => File(client, rc.uuid, "site").Size > 0);
                    Assert.True(File(client, rc.uuid, "site").IsRecA);

                    // Once log A stops, the file must no longer be marked as recording, and its
                    // size must stay the same over the next two seconds.
                    LogFilesUtilities.StopFileACommand(client, rc.uuid);
                    var stopped = File(client, rc.uuid, "site");
                    Assert.False(stopped.IsRecA);
                    Thread.Sleep(2000);
                    Assert.Equal(stopped.Size, File(client, rc.uuid, "site").Size);

                    Assert.True(LogFilesUtilities.FileExists(client, "site", rc.uuid));
                    // Log B continues the same file, so its size must grow past the size it had
                    // when log A stopped.
                    LogFilesUtilities.ContinueFileBCommand(client, rc.uuid, "site", 1);
                    HubFixture.Until(() => File(client, rc.uuid, "site").Size > stopped.Size);
                    Assert.True(File(client, rc.uuid, "site").IsRecB);
                    LogFilesUtilities.StopFileBCommand(client, rc.uuid);

                    // Epoch-end frames are dropped before decoding. Every other frame must decode
                    // as Telneren, and each SI message must carry satellites 3 and 17, as set in
                    // OnReceiver.
                    var messages = Frames(System.IO.File.ReadAllBytes(Path.Combine(folder, "site"))).Where(m => m.MessageId != MessageFeed.EpochEnd)
                        .Select(NetTelnerenDecoder.Decode).ToArray();
                    Assert.All(messages, m => Assert.Equal(DecoderDataCode.Telneren, m.DataCode));
                    Assert.True(messages.Count(m => m.Header == "SI") >= 2);
                    Assert.All(messages.Where(m => m.Header == "SI"), m => Assert.Equal(new[] { "3", "17" }, m.Fields));

                    // Once "site" is removed by name it must be gone from the listing, so the two
                    // new files are the only ones that remain.
                    client.WcfClient.ReceiverRemoveFile(rc.uuid, new[] { "site" });
                    Assert.Null(File(client, rc.uuid, "site"));
                    LogFilesUtilities.StartFileACommand(client, rc.uuid, "one", 5, 1);
                    LogFilesUtilities.StartFileBCommand(client, rc.uuid, "two", 5, 1);
                    LogFilesUtilities.StopFileACommand(client, rc.uuid);
                    LogFilesUtilities.StopFileBCommand(client, rc.uuid);
                    Assert.Equal(2, client.WcfClient.ReceiverGetFiles(rc.uuid, true).Length);
                    client.WcfClient.ReceiverRemoveAllFiles(rc.uuid);
                    Assert.Empty(client.WcfClient.ReceiverGetFiles(rc.uuid, true));
                });
        }

        [Fact]
        public void AFileTheReceiverHasFinishedLoggingGetsTheAutoRunTemplatesOfItsLog()
        {
            OnReceiver("AUTO01", (client, rc, folder) =>
                {
                    // One output folder per log, "outa" and "outb", inside the receiver's folder.
                    var outputs = new[] { "a", "b" }.Select(log => Path.Combine(folder, "out" + log)).ToArray();
                    // Each template has a single Save task that converts to RINEX into its own
                    // output folder and is tried once.
                    var templates = outputs.Select(output => new TaskTemplate
                        {
                            TemplateId = Guid.NewGuid().ToString(), Name = output,
                            Tasks = new[] { new TaskSettings { Type = TaskType.Save, RinexConvert = true, OutputPath = output, Attempts = 1 } }
                        }).ToArray();
                    foreach (var template in templates)
                        client.WcfClient.TaskTemplateAdd(template);
                    var settings = client.WcfClient.RcUserSettingsLoad(rc.uuid);
                    // The first template is set to run for log A and the second for log B.
                    settings.AutoRunTemplates = new[] { new UUID(templates[0].TemplateId) };
                    settings.AutoRunTemplates_b = new[] { new UUID(templates[1].TemplateId) };
                    client.WcfClient.RcUserSettingsSave(rc.uuid, settings);

                    LogFilesUtilities.StartFileACommand(client, rc.uuid, "alog", 5, 1);
                    LogFilesUtilities.StartFileBCommand(client, rc.uuid, "blog", 5, 1);
                    // Both files must grow past 300 bytes before logging stops, so there is data
                    // to convert.
                    HubFixture.Until(() => File(client, rc.uuid, "alog").Size > 300 && File(client, rc.uuid, "blog").Size > 300);
                    // While log A is still recording, its template must not have run yet.
                    Assert.False(Directory.Exists(outputs[0]));
                    LogFilesUtilities.StopFileACommand(client, rc.uuid);
                    LogFilesUtilities.StopFileBCommand(client, rc.uuid);
                    client.WcfClient.ReceiverGetFiles(rc.uuid, true);

                    // Each output folder must end up with exactly one file, whose name begins with
                    // the name of the log it came from.
                    HubFixture.Until(() => outputs.All(output => Directory.Exists(output) && Directory.GetFiles(output).Length > 0));
                    var rinexA = Directory.GetFiles(outputs[0]).Single();
                    var rinexB = Directory.GetFiles(outputs[1]).Single();
                    Assert.StartsWith("alog", Path.GetFileName(rinexA));
                    Assert.StartsWith("blog", Path.GetFileName(rinexB));
                });
        }
    }
}
