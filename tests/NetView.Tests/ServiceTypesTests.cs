/*
 * Checks the service types alone, with no hub running. The tests cover how GREIS static-info
 * replies fill RcSettings, how one epoch of decoded messages becomes receiver info, and that a
 * UUID survives DataContract serialization and still works as a dictionary key. They also check
 * that copies of settings objects keep their own properties. Each test builds its input by hand
 * and asserts on the parsed result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using BraleTra.ServiceTypes;
using Xunit;

namespace NetView.Tests
{
    public class ServiceTypesTests
    {
        [Fact]
        public void StaticInfoRepliesFillTheReceiverIdentity()
        {
            // Each reply is a %tag% followed by a value, and it fills the field that the tag
            // selects.
            var settings = new RcSettings();
            foreach (var reply in new[] { "%id%ABC123", "%board%7", "%ver%3.7.2", "%model%SC600", "%hw%17", "%ven%Dravirix GNSS", "%ser%00042" })
                Assert.True(StandardGreisPacket.ParseStaticInfo(settings, reply));

            Assert.Equal("ABC123", settings.ID);
            Assert.Equal("3.7.2", settings.FWVersion);
            Assert.Equal(17, settings.Hw);
            Assert.Equal(Vendor.DRAVIRIX, settings.Vendor);
            Assert.Equal("00042", settings.Serial);
            // The %model% reply decides IsModel.
            Assert.True(new ReceiverStaticInfo { RcSettings = settings }.IsModel(GnssModel.SC600));

            // An unknown vendor name is still accepted, as Vendor.OTHER.
            Assert.True(StandardGreisPacket.ParseStaticInfo(settings, "%ven%Other Inc"));
            Assert.Equal(Vendor.OTHER, settings.Vendor);
            // An unknown tag and an empty value are both rejected.
            Assert.False(StandardGreisPacket.ParseStaticInfo(settings, "%xx%1"));
            Assert.False(StandardGreisPacket.ParseStaticInfo(settings, "%id%"));

            // Every tag the request carries comes back to a case of the parser.
            foreach (Match tag in Regex.Matches(StandardGreisPacket.StaticInfoPacket, "%(\\w+)%"))
                Assert.True(StandardGreisPacket.ParseStaticInfo(new RcSettings(), tag.Value + "1"), tag.Value);
        }

        [Fact]
        public void RcInfoMessagesBecomeOneEpoch()
        {
            // Each entry is one decoded message of the epoch, keyed by its message name and
            // carrying its fields as strings.
            var epoch = new Dictionary<string, DecoderBuffElement>
                {
                    { "PG", Element("0.97307", "0.65733", "150.5", "0.01", "4") },
                    { "SI", Element("5", "45", "72") },
                    { "NN", Element("3") },
                    { "EL", Element("40", "x", "12") }
                };

            var info = RcInfoParseMsg.Parse(epoch);

            // PG gives the position in radians: 0.97307 × 180/π ≈ 55.753°, and 0.65733 rad ≈
            // 37.662°, shown as 37°39'.
            Assert.Equal(55.753, info.DecLatDouble, 3);
            Assert.StartsWith("N55°45'", info.Lat);
            Assert.StartsWith("E37°39'", info.Lon);
            Assert.Equal("RTK fixed (Phase diff)", info.Sol);
            Assert.Equal(new[] { SatSystem.GPS, SatSystem.GLO, SatSystem.GAL }, info.Satellites.Select(s => s.System).ToArray());
            // With NN present, the second satellite's number comes from NN's 3 instead of SI's 45.
            Assert.Equal(new[] { 5, 3, 2 }, info.Satellites.Select(s => (int)s.Num).ToArray());
            // An elevation that is not a number, here x, is shown as an empty string.
            Assert.Equal(new[] { "40", "", "12" }, info.Satellites.Select(s => s.Elevation).ToArray());

            // Without NN the GLONASS satellites keep their own numbers, from SI or from SX.
            epoch.Remove("NN");
            // Without NN, the second satellite keeps SI's 45.
            Assert.Equal(new[] { 5, 45, 2 }, RcInfoParseMsg.Parse(epoch).Satellites.Select(s => s.Num).ToArray());
            // With SX in the epoch, the satellites come from SX's raw bytes instead: a single
            // satellite, numbered 3.
            epoch["SX"] = new DecoderBuffElement(new byte[0]) { RawFields = { new byte[] { 2, 3 } } };
            Assert.Equal(3, RcInfoParseMsg.Parse(epoch).Satellites.Single().Num);
        }

        [Fact]
        public void UuidFromTheWireFindsItsReceiver()
        {
            var sent = new ReceiverEventInfo { uuid = UUID.Random() };
            // The key is a new UUID built from the sent one, so the lookup below needs equality
            // and hash by value, not by reference.
            var receivers = new Dictionary<UUID, string> { { new UUID(sent.uuid), "receiver" } };
            var serializer = new DataContractSerializer(typeof(ReceiverEventInfo));
            var stream = new MemoryStream();
            // The uuid goes through DataContract XML and back, as it would on the wire.
            serializer.WriteObject(stream, sent);
            stream.Position = 0;

            var received = (ReceiverEventInfo)serializer.ReadObject(stream);

            Assert.True(received.uuid == sent.uuid);
            Assert.Equal("receiver", receivers[received.uuid]);
            // ToString and Parse give back the same UUID.
            Assert.Equal(received.uuid, UUID.Parse(received.uuid.ToString()));
            Assert.False(received.uuid == UUID.Zero);
        }

        [Fact]
        public void CopiedConnectionSetHasItsOwnProperties()
        {
            // The CAN property dictionary, whose IDS entry starts out empty.
            var set = new ConnectionSet { uuid = UUID.Random(), Enabled = true, Properties = ConnectionSet.GeCanDictionary() };

            var copy = (ConnectionSet)set.CopySettings();
            // Changes only the copy; the original's IDS must stay empty.
            copy.Properties[Constants.IDS] = "1,2";

            Assert.Equal(set.uuid, copy.uuid);
            // IDS is the sixth key of the dictionary, so the key order is fixed.
            Assert.Equal(Constants.IDS, set.Properties.Keys.ElementAt(5));
            Assert.Equal(string.Empty, set.Properties[Constants.IDS]);

            var user = new RcUserSettings { AutoRunTemplates = new[] { UUID.Random() }, ProtectedChannels = new[] { "A" } };
            // The copy keeps the same AutoRunTemplates and ProtectedChannels.
            var userCopy = (RcUserSettings)user.CopySettings();
            Assert.Equal(user.AutoRunTemplates, userCopy.AutoRunTemplates);
            Assert.Equal(new[] { "A" }, userCopy.ProtectedChannels);
        }

        /// <summary>
        /// An element with only string fields and no raw bytes, which is the form RcInfoParseMsg
        /// reads here.
        /// </summary>
        private static DecoderBuffElement Element(params string[] fields)
        {
            return new DecoderBuffElement(new byte[0]) { Fields = fields.ToList() };
        }
    }
}
