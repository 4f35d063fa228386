/*
 * Checks that W001批量删除详图线 deletes view-owned detail lines in the style named 详图线 and keeps the
 * rest.
 */
using Xunit;

namespace IXRIRIO.Tests
{
    public class W001批量删除详图线Tests
    {
        [Fact]
        public void DetailLinesInTheDefaultStyleGoAndOtherLinesStay()
        {
            var host = new Host(@"
  <GraphicsStyle Id='2' Name='详图线' />
  <GraphicsStyle Id='3' Name='细线' />
  <DetailLine Id='10' LineStyle='2' Start='0 0 0' End='1 0 0' OwnerView='1' />
  <DetailLine Id='11' LineStyle='2' Start='0 1 0' End='1 1 0' OwnerView='1' />
  <DetailLine Id='12' LineStyle='3' Start='0 2 0' End='1 2 0' OwnerView='1' />
  <CurveElement Id='13' LineStyle='2' Start='0 3 0' End='1 3 0' />");

            host.Run(new W001批量删除详图线());

            Assert.Null(host[10]);
            Assert.Null(host[11]);
            Assert.NotNull(host[12]);
            // Element 13 uses style 2 too, but it is a plain curve element with no owner view, so
            // the style alone does not decide deletion.
            Assert.NotNull(host[13]);
        }
    }
}
