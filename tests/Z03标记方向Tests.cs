/*
 * Runs the Z03标记方向 command on the whole tags model and checks each tag's 方向 value and where its
 * head ends up, including tags it must skip and a slab turned 170°.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.ABeePC助手;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z03标记方向Tests
    {
        [Fact]
        public void EveryTagGetsItsDirectionAndMovesFor4Or2Trusses()
        {
            // No ids follow the XML, so nothing is selected, yet all four tags are still set.
            var host = new Host(TagsModel.Xml);

            host.Run(new Z03标记方向());

            // A tag set to direction 0 is checked in Y and one set to 1 in X, the axis its head
            // moves along.
            Assert.Equal("0", host.Value(20, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[20]).TagHeadPosition.Y);
            Assert.Equal("1", host.Value(21, "方向"));
            Assert.Equal(8.5, ((IndependentTag)host[21]).TagHeadPosition.X);
            Assert.Equal("0", host.Value(22, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[22]).TagHeadPosition.Y);
            Assert.Equal("1", host.Value(23, "方向"));
            // Tag 23 gets direction 1 and a new X, while its Y stays at 5.
            Assert.Equal(30, ((IndependentTag)host[23]).TagHeadPosition.X);
            Assert.Equal(5, ((IndependentTag)host[23]).TagHeadPosition.Y);
        }

        [Fact]
        public void TagsWithoutDirectionOrOnACurveBeamAreSkippedAndNearlyHorizontalCountsAsHorizontal()
        {
            var host = new Host(TagsModel.Xml + TagsModel.TagWithoutDirection + TagsModel.MoreTags);

            Assert.Equal(Result.Succeeded, host.Run(new Z03标记方向()));

            Assert.Equal("0", host.Value(20, "方向"));
            Assert.Equal(40, ((IndependentTag)host[24]).TagHeadPosition.X);
            // 170° is 10° off horizontal: direction 0 and 1.5 ft down for 4 trusses.
            Assert.Equal("0", host.Value(25, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[25]).TagHeadPosition.Y);
            // No truss count: the direction is set and the tag stays.
            Assert.Equal("0", host.Value(26, "方向"));
            Assert.Equal(5, ((IndependentTag)host[26]).TagHeadPosition.Y);
            // Tag 27 keeps 9, the value a tag has when the command leaves it alone.
            Assert.Equal("9", host.Value(27, "方向"));
        }
    }
}
