using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using BraleTra.Core.Channels;
using BraleTra.ServiceTypes;
using BraleTra.ServiceTypes.Messages;
using FenvaFen.ServiceReference1;
using FenvaFen.ServiceReference3;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// What the hub brings from a receiver stand-in to a client logged in through the proxy: its
    /// epochs, its modem's spectrum, and files and firmware the client uploads into it.
    /// </summary>
    [Collection("Hub")]
    public class FeedTests
    {
        private readonly HubFixture _hub;

        public FeedTests(HubFixture hub)
        {
            _hub = hub;
        }

        [Fact]
        public void SatInfoAndMessageSubscriptionsBringTheReceiversEpochsUntilTheyEnd()
        {
            // Sets the satellites, their elevations and their EC values before subscribing, so the
            // epochs that follow already carry them.
            _hub.OnReceiver(2, (client, callback, receiver) =>
                {
                    HubFixture.Send(client, receiver.uuid, "set,/par/msg/SI,{5,12,80}", "set,/par/msg/EL,{45,30,60}", "set,/par/msg/EC,{44,40,48}");
                    client.ReceiverSatInfoSubscribe(receiver.uuid);
                    var subscriber = client.ReceiverMessagesSubscribe(receiver.uuid, new[] { new MessageSpecification { MessageId = "EL", Rate = 1 } });
                    // Both subscriptions deliver through the same callback, and the wait ends only
                    // once at least one object of each kind has arrived.
                    HubFixture.Until(() => callback.Received<EpochInfo>().Any() && callback.Received<EpochData>().Any());

                    var info = callback.Received<EpochInfo>().First();
                    Assert.Equal(receiver.uuid, info.RcUUID);
                    // Satellites 5 and 12 are expected among the gps entries, in the order sent.
                    // The third value sent, 80, is expected among the gal entries as number 10,
                    // carrying the third EC value.
                    Assert.Equal(new[] { 5, 12 }, info.gps.Select(s => s.Num));
                    Assert.Equal("30", info.gps[1].Elevation);
                    Assert.Equal("48", info.gal.Single(s => s.Num == 10).Sn1);
                    // RDate is expected to begin with the current UTC year followed by a dot.
                    Assert.Equal(DateTime.UtcNow.Year + ".", info.RDate.Substring(0, 5));

                    var epoch = callback.Received<EpochData>().First();
                    Assert.Equal(subscriber, epoch.Subscriber);
                    var message = NetTelnerenDecoder.Decode(epoch.Messages.Single());
                    Assert.Equal(DecoderDataCode.Telneren, message.DataCode);
                    Assert.Equal(new[] { "45", "30", "60" }, message.Fields);
                    // Changing one byte of the raw message must make the decoder report ReEr
                    // instead of Telneren.
                    message.RawData[1] = (byte)'5';
                    Assert.Equal(DecoderDataCode.ReEr, NetTelnerenDecoder.Decode(new MessageData { MessageId = "EL", Data = message.RawData }).DataCode);

                    client.ReceiverSatInfoUnsubscribe(receiver.uuid);
                    client.ReceiverMessagesUnsubscribe(subscriber);
                    // The first pause lets deliveries already under way arrive. The count must
                    // then stay unchanged through two more seconds, which shows that both
                    // subscriptions have stopped.
                    Thread.Sleep(1500);
                    var count = callback.Received<EpochInfo>().Length + callback.Received<EpochData>().Length;
                    Thread.Sleep(2000);
                    Assert.Equal(count, callback.Received<EpochInfo>().Length + callback.Received<EpochData>().Length);
                });
        }

        [Fact]
        public void SpectrumRuns_TheReceiversCompletesWithItsBands_TheModemsScansUntilItIsStopped()
        {
            _hub.OnReceiver(3, (client, callback, receiver) =>
                {
                    // Two bands, each with its lowest frequency and its AGC value, and three
                    // spectrum values for each band.
                    HubFixture.Send(client, receiver.uuid, "set,/par/spec/bands,{GpsL1,GlnL1}", "set,/par/spec/minfreq,{1565.5,1592.5}", "set,/par/spec/agc,{3,5}",
                                    "set,/par/spec/GpsL1,{-110,-100,-105}", "set,/par/spec/GlnL1,{-120,-90,-115}");
                    client.ReceiverSpectrumForce(receiver.uuid, new SpectrumInitParams { n_aver = 2, m_aver = SpectrumMode.max });
                    HubFixture.Until(() => callback.Received<SpectrumUpdate>().Any(u => u.Code == EventCode.Completed));
                    var updates = callback.Received<SpectrumUpdate>();
                    // The receiver's run must send exactly one update of each code, in this order,
                    // and nothing else.
                    Assert.Equal("Initializing Collecting Info Completed", string.Join(" ", updates.Select(u => u.Code)));
                    var bands = (SpectrumParams)Utilities.JsonDeserializeFromString(typeof(SpectrumParams), updates[1].Params);
                    Assert.Equal(new[] { "GpsL1", "GlnL1" }, bands.Bands);
                    Assert.Equal(new[] { 1565.5, 1592.5 }, bands.MinFreq);
                    // Each point holds one value per band, in the order of Bands, so Spect[1]
                    // gives the GlnL1 values.
                    var points = (SpectrumValue[])Utilities.JsonDeserializeFromString(typeof(SpectrumValue[]), updates[1].Message);
                    Assert.Equal(new[] { -120.0, -90.0, -115.0 }, points.Select(p => p.Spect[1]));
                    // The Info update carries one statistic per band, holding the AGC values set
                    // earlier.
                    var statistic = (SpectrumStatistic[])Utilities.JsonDeserializeFromString(typeof(SpectrumStatistic[]), updates[2].Message);
                    Assert.Equal(new[] { 3.0, 5.0 }, statistic.Select(s => s.AgcOffset));

                    HubFixture.Send(client, receiver.uuid, "set,/par/modem/spec/minfreq,403.5", "set,/par/modem/spec/step,0.25", "set,/par/modem/spec/level,{-90,-70,-95}");
                    client.ModemSpectrumForce(receiver.uuid, new SpectrumInitParams { n_aver = 1 });
                    // Unlike the receiver's run, the modem's run keeps scanning, and two
                    // Collecting updates show that it repeated before it was stopped.
                    HubFixture.Until(() => callback.Received<ModemSpectrumUpdate>().Count(u => u.Code == EventCode.Collecting) >= 2);
                    client.ModemSpectrumStop(receiver.uuid, new SpectrumInitParams());
                    HubFixture.Until(() => callback.Received<ModemSpectrumUpdate>().Any(u => u.Code == EventCode.Completed));
                    var scans = callback.Received<ModemSpectrumUpdate>();
                    Assert.Equal(EventCode.Initializing, scans[0].Code);
                    var radio = (RadioParams)Utilities.JsonDeserializeFromString(typeof(RadioParams), scans[0].Message);
                    Assert.Equal(403.5, radio.MinFreq);
                    // Three levels were set, so the index of the last point is 2.
                    Assert.Equal(2, radio.LastNum);
                    var scan = (SpectrumValue[])Utilities.JsonDeserializeFromString(typeof(SpectrumValue[]), scans[1].Message);
                    // Each modem scan point has a single value, found at Spect[0].
                    Assert.Equal(new[] { -90.0, -70.0, -95.0 }, scan.Select(v => v.Spect[0]));
                    Assert.Equal(EventCode.Completed, scans.Last().Code);
                });
        }

        /// <summary>
        /// Sends the bytes as the stream that an upload request reserved, with the stream and trace
        /// UUIDs of that request's reply and the byte length. The client is aborted rather than
        /// closed, and this happens even when the upload assertion fails.
        /// </summary>
        private static void Upload(StreamReply stream, byte[] bytes)
        {
            var client = HubFixture.Open(() => new StreamPointClient("NetTcpBinding_IStreamPoint", "net.tcp://localhost:48611/StreamPoint"));
            try
            {
                Assert.True(client.UploadStream(new FileMetaData { streamUUID = stream.streamUUID, traceUUID = stream.traceUUID, Length = bytes.Length }, new MemoryStream(bytes)));
            }
            finally
            {
                client.Abort();
            }
        }

        /// <summary>
        /// Builds a firmware zip with one entry. Its image is four 0xFF bytes, then the hardware
        /// byte, then the ASCII version, padded with 6000 zero bytes.
        /// </summary>
        private static byte[] Firmware(byte hw, string version)
        {
            var image = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, hw }.Concat(Encoding.ASCII.GetBytes(version)).Concat(new byte[6000]).ToArray();
            var zip = new MemoryStream();
            // The archive is opened with leaveOpen, so disposing it (which writes the zip's
            // central directory) leaves the MemoryStream usable. ToArray must therefore come after
            // both usings, or the zip would be incomplete.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var entry = archive.CreateEntry("TRX_01f_main.ldr").Open())
                entry.Write(image, 0, image.Length);
            return zip.ToArray();
        }

        [Fact]
        public void UploadsReachTheReceiver_AFirmwareOfOtherHardwareIsNotSupported_OneThatFitsChangesItsVersion()
        {
            _hub.OnReceiver(4, (client, callback, receiver) =>
                {
                    client.ReceiverStatusSubscribe();
                    var custom = Enumerable.Range(0, 9000).Select(i => (byte)(i % 251)).ToArray();
                    Upload(client.UploadCustomFile(receiver.uuid, "custom.bin", 0, 4096, 10), custom);
                    // Subscribing to the receiver status first is what brings the upload's
                    // Uploading and Completed events to the callback.
                    HubFixture.Until(() => callback.Received<ReceiverEventInfo>().Any(e => e.Code == EventCode.Completed));
                    Assert.Equal(custom.Length, client.ReceiverGetFiles(receiver.uuid, true).Single(f => f.Name == "custom.bin").Size);
                    Assert.Contains(callback.Received<ReceiverEventInfo>(), e => e.Code == EventCode.Uploading && e.Message.EndsWith("100%"));

                    // The receiver now reports hardware 2, so firmware built for hardware 3 must
                    // be refused with NotSupported for this receiver.
                    HubFixture.Send(client, receiver.uuid, "set,/par/rcv/ver/hw,2");
                    Upload(client.ReceiverUpdateFwFromFile(receiver.uuid), Firmware(3, "9.9"));
                    HubFixture.Until(() => callback.Received<ReceiverEventInfo>().Any(e => e.Code == EventCode.NotSupported));
                    Assert.Contains(callback.Received<ReceiverEventInfo>(), e => e.Code == EventCode.NotSupported && e.uuid == receiver.uuid);

                    // A matching image whose version is written with a trailing NUL; that NUL must
                    // not appear in the FWVersion reported by the receiver list.
                    Upload(client.ReceiverUpdateFwFromFile(receiver.uuid), Firmware(2, "5.1\0"));
                    HubFixture.Until(() => client.ReceiverGetList().Any(r => r.RcSettings.FWVersion == "5.1"));
                    Assert.Equal("5.1", client.ReceiverGetList().Single().RcSettings.FWVersion);
                    // There are two Completed events, one for the custom file and one for the
                    // accepted firmware; the refused firmware adds none.
                    Assert.Equal(2, callback.Received<ReceiverEventInfo>().Count(e => e.Code == EventCode.Completed));
                });
        }
    }
}
