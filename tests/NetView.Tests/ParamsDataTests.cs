using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NetFwBase;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The data files as NetView ships them: Copy.Prepare unpacks them into the hub's resources
    /// folder, where the parameters editor, the console, the options list and NetFwBase's readers find them.
    /// </summary>
    [Collection("Hub")]
    public class ParamsDataTests
    {
        private readonly HubFixture _hub;

        static ParamsDataTests()
        {
            global::NetView.Resources.Copy.Prepare();
        }

        public ParamsDataTests(HubFixture hub)
        {
            _hub = hub;
        }

        static string ResourceFile(string name)
        {
            return Path.Combine(BraleTra.Config.ResourcesDirectoryName, name);
        }

        [Fact]
        public void AntennaTypesComeFromTheShippedAntennaTable()
        {
            var client = _hub.Login("<password>", new Callback());
            try
            {
                Assert.Equal(new[] { "ADVNULLANTENNA", "ASH701945E_M", "LEIAR25.R3", "NOV703GGG.R2", "TRM57971.00" }, client.GetAntennaTypes());
            }
            finally
            {
                client.Abort();
            }
        }

        /// <summary>
        /// The parameters of the tree FwBaseBuilder reads. The parameters editor finds each by its
        /// path in MarkupBuilder.FindNodeByPath, whose class holds WPF resources that Mono cannot
        /// load: the walk is read through, the tests look the parameters up by name.
        /// </summary>
        static IEnumerable<FwParameter> Parameters(FwPath folder)
        {
            return folder.Items.OfType<FwParameter>().Concat(folder.Items.OfType<FwPath>().SelectMany(Parameters));
        }

        static IEnumerable<object> Walk(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                yield return item;
                var container = item as IContainer;
                if (container == null) continue;
                foreach (var inner in Walk(container.Items)) yield return inner;
            }
        }

        [Fact]
        public void FwBaseHoldsTheParametersTheControlsLookUp()
        {
            var parameters = Parameters(new FwBaseBuilder(XDocument.Load(ResourceFile("FwBase.xml"))).FullTree).ToList();
            // Serial ports and jobs come from the rules; the rest is what GroupHandler, DatumControl,
            // ParSatellites and the Bluetooth check name.
            foreach (var path in new[] { "/par/dev/ser/a/rate", "/par/dev/ser/f/imode", "/par/sess/job/15/cmds",
                                         "/par/sess/active/0", "/par/pos/datum/USER", "/par/pos/sys",
                                         "/par/lock/gpsext/sat", "/par/alm/glo", "/par/modem/c/mode",
                                         "/par/net/tcpo/port", "/par/blt/mode" })
            {
                Assert.Contains(parameters, p => p.Name == path);
            }
            var almanac = parameters.Single(p => p.Name == "/par/alm/glo");
            Assert.True(almanac.AccessRead);
            Assert.False(almanac.AccessWrite);
        }

        [Fact]
        public void MarkupNamesTabsHandlersAndOnlyParametersOfFwBase()
        {
            var names = Parameters(new FwBaseBuilder(XDocument.Load(ResourceFile("FwBase.xml"))).FullTree).Select(p => p.Name).ToList();
            var markup = XDocument.Load(ResourceFile("ParamsMarkup.xml"));
            var categories = new XmlMarkupReader(markup.Root).GetCategories();

            Assert.Equal(new[] { "Ports", "Positioning", "Satellites", "Sessions", "Modems", "Network" },
                         categories.Cast<Category>().Select(c => c.Name));
            var all = Walk(categories).ToList();
            var handlers = all.OfType<IContainer>().Select(c => c.Handler)
                              .Concat(all.OfType<GroupItem>().Select(i => i.Handler)).ToList();
            foreach (var handler in new[] { "PortSer", "PortOut", "DatumControl", "PositionSystems", "RefPositionHandler",
                                            "PositionHandler", "Satellites", "SessionsJobs", "ExpandStack",
                                            "ModemWithButton", "TCPO_Numbers", "TCPStatIP", "NTRIPSource" })
            {
                Assert.Contains(handler, handlers);
            }
            // Every parameter path of the markup (items of PortOut and TCPStatIP name a port or
            // nothing; one ending in "/" names a folder) is found in FwBase.
            foreach (var item in all.OfType<GroupItem>().Where(i => i.Path.StartsWith("/")))
            {
                Assert.True(names.Contains(item.Path) || item.Path.EndsWith("/") && names.Any(n => n.StartsWith(item.Path)), item.Path);
            }
        }
    }
}
