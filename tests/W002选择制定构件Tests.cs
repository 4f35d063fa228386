/*
 * Checks that W002选择制定构件 narrows the selection 15, 16, 17, 60 to 15 and 17, in that order, and
 * prints the count.
 */
using System.Linq;
using Xunit;

namespace IXRIRIO.Tests
{
    public class W002选择制定构件Tests
    {
        [Fact]
        public void KeepsSelectedTheInstancesWhoseTypeNameBeforeDetailIs400x50()
        {
            var host = new Host(FramingModel.Xml, 15, 16, 17, 60);

            host.Run(new W002选择制定构件());

            Assert.Equal(new[] { "15", "17" }, host.App.ActiveUIDocument.Selection.GetElementIds().Select(i => i.ToString()));
            Assert.Contains("您已选中：2块构件", host.Output);
        }
    }
}
