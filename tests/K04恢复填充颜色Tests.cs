/*
 * Checks that K04恢复填充颜色 gives each selected element the solid fill pattern (id 5, not the hatch 4)
 * in the active view with its projection fill hidden, and that it reports an empty selection.
 */
using Xunit;

namespace IXRIRIO.Tests
{
    public class K04恢复填充颜色Tests
    {
        const string Model = @"
  <FillPatternElement Id='4' Name='斜线' Solid='false' />
  <FillPatternElement Id='5' Name='实体填充' Solid='true' />
  <TextNote Id='10' Text='A' OwnerView='1' />
  <TextNote Id='11' Text='B' OwnerView='1' />";

        [Fact]
        public void EachSelectedElementGetsTheSolidPatternWithItsFillHidden()
        {
            var host = new Host(Model, 10);

            host.Run(new K04恢复填充颜色());

            var set = host.Doc.ActiveView.GetElementOverrides(host[10].Id);
            Assert.Equal("5", set.projectionFillPatternId.ToString());
            Assert.False(set.projectionFillPatternVisible);
            // Note 11 was not selected, so its override keeps the fill visible.
            Assert.True(host.Doc.ActiveView.GetElementOverrides(host[11].Id).projectionFillPatternVisible);
        }

        [Fact]
        public void WithNothingSelectedItSaysSo()
        {
            var host = new Host(Model);

            host.Run(new K04恢复填充颜色());

            Assert.Contains("你没有选择任何元素", host.Output);
        }
    }
}
