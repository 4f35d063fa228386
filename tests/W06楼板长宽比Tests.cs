/*
 * Checks that W06楼板长宽比 writes each floor's long-to-short side ratio, taken from its bounding box,
 * into 注释 with two decimals.
 */
using Xunit;

namespace IXRIRIO.Tests
{
    public class W06楼板长宽比Tests
    {
        [Fact]
        public void EachFloorGetsItsLongToShortRatioMarkedForTrussesWhenNearSquareAndWide()
        {
            // 3000 x 3300 mm, 5000 x 2000 mm and 2000 x 2200 mm.
            var host = new Host(@"
  <FloorType Id='2' Name='楼板' />
  <Floor Id='11' FloorType='2' BoxMin='0 0 0' BoxMax='9.84251968503937 10.826771653543307 0.5'><Parameter Name='注释' String='' /></Floor>
  <Floor Id='12' FloorType='2' BoxMin='20 0 0' BoxMax='36.404199475065617 6.561679790026247 0.5'><Parameter Name='注释' String='' /></Floor>
  <Floor Id='13' FloorType='2' BoxMin='40 0 0' BoxMax='46.561679790026247 7.2178477690288716 0.5'><Parameter Name='注释' String='' /></Floor>
  <TextNote Id='30' Text='说明' OwnerView='1' />", 11, 12, 13, 30);

            host.Run(new W06楼板长宽比());

            // Floors 11 and 13 share the ratio 1.10, but only 11, with a 3000 mm short side, gets
            // 需加桁架 added; floor 12 at 2.50 gets none.
            Assert.Equal("长宽比：1.10 需加桁架", host.Value(11, "注释"));
            Assert.Equal("2.50", host.Value(12, "注释"));
            Assert.Equal("1.10", host.Value(13, "注释"));
        }
    }
}
