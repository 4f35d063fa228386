/*
 * Checks that Z09修改图纸名称 replaces a text found once in a sheet name, in any case, and changes
 * nothing on cancel.
 */
using IXRIRIO.Mian;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z09修改图纸名称Tests
    {
        [Fact]
        public void ATextFoundOnceInAnyCaseIsReplacedAndOneFoundTwiceIsLeft()
        {
            var host = new Host(SheetsModel.Xml);
            // Lowercase pb still matches PB.
            Host.Answer<Z09修改图纸名称窗体>("pb", "XB");

            host.Run(new Z09修改图纸名称());

            Assert.Equal("XB1详图", host.Value(21, "图纸名称"));
            Assert.Equal("XB2详图：洞口", host.Value(22, "图纸名称"));
            // PB9详图PB holds pb twice, so it is left as it was.
            Assert.Equal("PB9详图PB", host.Value(24, "图纸名称"));
        }

        [Fact]
        public void CancelLeavesTheNames()
        {
            var host = new Host(SheetsModel.Xml);
            Host.Answer<Z09修改图纸名称窗体>(null);

            host.Run(new Z09修改图纸名称());

            Assert.Equal("PB1详图", host.Value(21, "图纸名称"));
        }
    }
}
