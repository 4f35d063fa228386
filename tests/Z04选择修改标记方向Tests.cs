/*
 * Runs the Z04选择修改标记方向 command on a selection and checks that only selected tags get a direction,
 * and that heads move only for 4 trusses.
 */
using Autodesk.Revit.DB;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z04选择修改标记方向Tests
    {
        [Fact]
        public void SelectedTagsGetTheirDirectionAndMoveFor4TrussesOnly()
        {
            var host = new Host(TagsModel.Xml, 20, 21, 22, 30);

            host.Run(new Z04选择修改标记方向());

            Assert.Equal("0", host.Value(20, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[20]).TagHeadPosition.Y);
            Assert.Equal("1", host.Value(21, "方向"));
            Assert.Equal(8.5, ((IndependentTag)host[21]).TagHeadPosition.X);
            Assert.Equal("0", host.Value(22, "方向"));
            // Tag 22 gets direction 0 but stays at Y 5, where Z03 moves it to 3.5, because this
            // command moves heads for 4 trusses only.
            Assert.Equal(5, ((IndependentTag)host[22]).TagHeadPosition.Y);
            // Tag 23 is not selected and keeps 9.
            Assert.Equal("9", host.Value(23, "方向"));
        }

        [Fact]
        public void ATagOfASlabTurned170CountsAsHorizontal()
        {
            var host = new Host(TagsModel.Xml + TagsModel.MoreTags, 25);

            host.Run(new Z04选择修改标记方向());

            Assert.Equal("0", host.Value(25, "方向"));
            Assert.Equal(3.5, ((IndependentTag)host[25]).TagHeadPosition.Y);
        }

        [Fact]
        public void ATagWithoutDirectionShowsTheErrorAndTheOthersAreStillSet()
        {
            // Tag 24 has no direction and is selected before 20, so its error comes first and 20
            // must still be set after it.
            var host = new Host(TagsModel.Xml + TagsModel.TagWithoutDirection, 24, 20);

            host.Run(new Z04选择修改标记方向());

            Assert.Contains("aa: System.NullReferenceException", host.Output);
            Assert.Equal("0", host.Value(20, "方向"));
        }
    }
}
