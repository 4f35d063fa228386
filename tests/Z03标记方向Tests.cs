using Autodesk.Revit.DB;
using IXRIRIO.ABeePC助手;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z03标记方向Tests
    {
        [Fact]
        public void EveryTagGetsItsDirectionAndMovesFor4Or2Trusses()
        {
            var host = new Host(TagsModel.Xml);

            host.Run(new Z03标记方向());

            Assert.Equal("0", host.Value(20, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[20]).TagHeadPosition.Y);
            Assert.Equal("1", host.Value(21, "方向"));
            Assert.Equal(8.5, ((IndependentTag)host[21]).TagHeadPosition.X);
            Assert.Equal("0", host.Value(22, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[22]).TagHeadPosition.Y);
            Assert.Equal("1", host.Value(23, "方向"));
            Assert.Equal(30, ((IndependentTag)host[23]).TagHeadPosition.X);
            Assert.Equal(5, ((IndependentTag)host[23]).TagHeadPosition.Y);
        }

        [Fact]
        public void ATagWithoutDirectionShowsTheErrorAndChangesNoTag()
        {
            var host = new Host(TagsModel.Xml + TagsModel.TagWithoutDirection);

            host.Run(new Z03标记方向());

            Assert.Contains("aa: System.NullReferenceException", host.Output);
            Assert.Equal("9", host.Value(20, "方向"));
            Assert.Equal(5, ((IndependentTag)host[20]).TagHeadPosition.Y);
        }
    }
}
