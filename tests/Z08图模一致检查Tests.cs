using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z08图模一致检查Tests
    {
        [Fact]
        public void SheetsMatchingASlabByNameAndViewNumberPass()
        {
            var host = new Host(SheetsModel.Xml, 21, 22);

            host.Run(new Z08图模一致检查());

            Assert.Contains("恭喜你！选择的图纸与模型完全匹配", host.Output);
        }

        [Fact]
        public void SheetsWhoseNameOrViewNumberMatchesNoSlabAreListed()
        {
            // 23 names PB1 but its view number 99 is no slab's id; 24 names no slab.
            var host = new Host(SheetsModel.Xml, 21, 23, 24);

            host.Run(new Z08图模一致检查());

            Assert.Contains("请仔细检查以下图纸：\n\rPB1\n\rPB9详图PB", host.Output);
        }

        [Fact]
        public void EachSheetIsCheckedOnItsOwnWhateverSheetMatchedBeforeIt()
        {
            // 25 holds slab 10's view under PB2's name, 26 no drafting view; 21 before them matches PB1 and slab 10.
            var host = new Host(SheetsModel.Xml + @"
  <ViewDrafting Id='33' Name='PB2详图(10)' />
  <ViewSheet Id='25' Views='33'><Parameter Name='图纸名称' String='PB2：洞口' /></ViewSheet>
  <ViewSheet Id='26'><Parameter Name='图纸名称' String='PB2详图：洞口' /></ViewSheet>", 21, 25, 26);

            host.Run(new Z08图模一致检查());

            Assert.Contains("请仔细检查以下图纸：\n\rPB2：洞口\n\rPB2详图：洞口", host.Output);
        }

        [Fact]
        public void ElementsThatAreNoSheetsAndViewsWithoutANumberAreSkipped()
        {
            // 10 is a slab; 25 holds a drafting view named without "(" beside slab 10's view.
            var host = new Host(SheetsModel.Xml + @"
  <ViewDrafting Id='33' Name='说明' />
  <ViewSheet Id='25' Views='33 30'><Parameter Name='图纸名称' String='PB1详图' /></ViewSheet>", 10, 25);

            Assert.Equal(Result.Succeeded, host.Run(new Z08图模一致检查()));

            Assert.Contains("恭喜你！选择的图纸与模型完全匹配", host.Output);
        }

        [Fact]
        public void WithNothingSelectedItSaysSo()
        {
            var host = new Host(SheetsModel.Xml);

            host.Run(new Z08图模一致检查());

            Assert.Contains("你没有选择任何元素", host.Output);
        }
    }
}
