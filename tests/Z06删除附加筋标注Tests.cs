/*
 * Checks that Z06删除附加筋标注 deletes only the selected element of the short type that is over 51 mm,
 * here 52.
 */
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z06删除附加筋标注Tests
    {
        [Fact]
        public void DeletesSelectedShortTypeDimensionsOver51mm()
        {
            // 52 is 61 mm, 53 is 30 mm, 54 is of another type.
            var host = new Host(FramingModel.Xml, 52, 53, 54, 60);

            host.Run(new Z06删除附加筋标注());

            // A null lookup means the element was deleted.
            Assert.Null(host[52]);
            Assert.NotNull(host[53]);
            Assert.NotNull(host[54]);
            Assert.NotNull(host[60]);
        }
    }
}
