/*
 * Checks that ReceiverDefaultString is read from the LocalResources table, whose value equals its
 * own name.
 */
using Xunit;

namespace NetView.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void StringIsLookedUpInTheLocalResourcesTable()
        {
            Assert.Equal("ReceiverDefaultString", LocalResources.Properties.Resources.ReceiverDefaultString);
        }
    }
}
