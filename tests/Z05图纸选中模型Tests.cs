using System.Linq;
using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z05图纸选中模型Tests
    {
        [Fact]
        public void SelectsTheSlabsNamedLikeTheSelectedSheets()
        {
            var host = new Host(SheetsModel.Xml, 21, 13, 22);

            Assert.Equal(Result.Succeeded, host.Run(new Z05图纸选中模型()));

            // "PB1详图" gives PB1: slabs 10 and 11, not the column 13, which as no sheet is passed over; "PB2：洞口" names no slab.
            Assert.Equal(new[] { "10", "11" }, host.App.ActiveUIDocument.Selection.GetElementIds().Select(i => i.ToString()));
            Assert.Contains("您已选中：2块构件", host.Output);
        }

        [Fact]
        public void WithNothingSelectedItSaysSo()
        {
            var host = new Host(SheetsModel.Xml);

            host.Run(new Z05图纸选中模型());

            Assert.Contains("你没有选择任何元素", host.Output);
        }
    }
}
