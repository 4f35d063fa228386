/*
 * Runs G01BeePCTool on five selected ids and expects exactly two numbered lines, with carriage
 * returns stripped from the output.
 */
using Xunit;

namespace IXRIRIO.Tests
{
    public class G01BeePCToolTests
    {
        [Fact]
        public void ShowsTheNumberOfEachSelectedBarAlongXOnly()
        {
            var host = new Host(FramingModel.Xml, 42, 43, 44, 60, 10);

            host.Run(new G01BeePCTool());

            Assert.Equal("a: 1号\na: 2号\n", host.Output.Replace("\r", ""));
        }
    }
}
