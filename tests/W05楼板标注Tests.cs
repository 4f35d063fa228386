/*
 * Checks that W05楼板标注 writes each selected floor's weight into 标记 and still succeeds with a text
 * note selected.
 */
using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class W05楼板标注Tests
    {
        [Fact]
        public void EachSelectedFloorGetsItsWeightInTonnesAndOtherElementsAreSkipped()
        {
            // 10 m² by 0.2 m gives 5.00 t; 3 m² by 0.2 m gives 1.50 t.
            var host = new Host(@"
  <FloorType Id='3' Name='预制楼板 200'><Parameter Name='默认的厚度' Double='0.65616797900262469' /></FloorType>
  <Floor Id='11' FloorType='3'><Parameter Name='面积' Double='107.63910416709722' /><Parameter Name='标记' String='' /></Floor>
  <Floor Id='12' FloorType='3'><Parameter Name='面积' Double='32.291731250129166' /><Parameter Name='标记' String='旧' /></Floor>
  <TextNote Id='13' Name='仿宋_3.0' Text='说明' OwnerView='1' />", 11, 12, 13);

            Assert.Equal(Result.Succeeded, host.Run(new W05楼板标注()));

            // The figures imply 2.5 t per m³ (2 m³ gives 5.00 t), written with two decimals and
            // replacing the old mark 旧 on floor 12.
            Assert.Equal("5.00", host.Value(11, "标记"));
            Assert.Equal("1.50", host.Value(12, "标记"));
        }
    }
}
