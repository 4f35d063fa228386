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
        public void WithNothingSelectedItSaysSo()
        {
            var host = new Host(SheetsModel.Xml);

            host.Run(new Z08图模一致检查());

            Assert.Contains("你没有选择任何元素", host.Output);
        }
    }
}
