/*
 * Checks that FwBaseBuilder expands the replace rules of an inline parameter description into a
 * tree of paths and parameters. It also checks that XmlMarkupReader turns an inline markup element
 * into categories, groups and items, filling in default panels and values.
 */
using System.Linq;
using System.Xml.Linq;
using NetFwBase;
using Xunit;

namespace NetView.Tests
{
    public class FwBaseTests
    {
        /// <summary>
        /// The 'ports' rule puts 10 and 2 in place of N in a parameter name, and the 'serial' rule
        /// puts a and b in place of PORT for a path's parameters. Each parameter or path names the
        /// rule it uses through ReplaceRule.
        /// </summary>
        const string FwBase = @"<FwBase>
  <Rules>
    <ReplaceParameter Name='ports' SearchString='N'><Parameter Name='10'/><Parameter Name='2'/></ReplaceParameter>
    <ReplacePath Name='serial' SearchString='PORT'><Path Name='a' ReplaceString='a'/><Path Name='b' ReplaceString='b'/></ReplacePath>
  </Rules>
  <Parameters>
    <Path Name='par'>
      <Parameter Name='/par/out/N/rate' PathName='rate' ReplaceRule='ports'><Description>Rate</Description><Access Read='true' Write='false'/></Parameter>
      <Path Name='dev' ReplaceRule='serial'><Parameter Name='/par/dev/ser/PORT/rate' PathName='rate'/></Path>
    </Path>
  </Parameters>
</FwBase>";

        [Fact]
        public void FullTreeExpandsTheRulesAndSortsNumerically()
        {
            var par = (FwPath)new FwBaseBuilder(XDocument.Parse(FwBase)).FullTree.Items.Single();
            var expanded = par.Items.OfType<FwParameter>().ToList();
            // The rule gives one parameter per value, titled by that value and ordered as a
            // number; a string sort would have put 10 before 2.
            Assert.Equal(new[] { "2", "10" }, expanded.Select(p => p.Title));
            Assert.Equal("/par/out/2/rate", expanded[0].Name);
            // The Access element's Read and Write attributes carry over to the expanded parameter.
            Assert.True(expanded[0].AccessRead);
            Assert.False(expanded[0].AccessWrite);
            var ports = par.Items.OfType<FwPath>().ToList();
            Assert.Equal(new[] { "a", "b" }, ports.Select(p => p.Title));
            // A path rule makes one subpath per value and also replaces the value inside the names
            // of that subpath's parameters.
            Assert.Equal("/par/dev/ser/b/rate", ((FwParameter)ports[1].Items.Single()).Name);
        }

        [Fact]
        public void MarkupReaderBuildsCategoriesGroupsAndConditions()
        {
            var markup = XElement.Parse(@"<Markup>
  <Category Name='Ports'>
    <Group Name='Serial A' Path='/par/dev/ser/a'>
      <GroupItem Path='/par/dev/ser/a/rate' Label='Rate'/>
      <ConditionItem Path='/par/dev/ser/a/echo' MainItem='/par/dev/ser/a/rate' MainValue='0' Condition='notequal' Level='Block'/>
    </Group>
  </Category>
</Markup>");
            var category = (Category)new XmlMarkupReader(markup).GetCategories().Single();
            // Neither element names a panel, so the default panels are expected.
            Assert.Equal("DefaultPanel", category.Panel);
            var group = (Group)category.Items.Single();
            Assert.Equal("DefaultGroup", group.Panel);
            Assert.Equal("Rate", ((GroupItem)group.Items[0]).Label);
            var condition = (ConditionItem)group.Items[1];
            Assert.Equal(Condition.NotEqual, condition.Condition);
            // The lower-case 'notequal' reads as NotEqual. With no OwnValue attribute, the item's
            // own value is a pair of quote characters, not an empty string.
            Assert.Equal("\"\"", condition.OwnValue);
        }
    }
}
