using System.Linq;
using Autodesk.Revit.DB;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z02模板图标注Tests
    {
        /// <summary>
        /// Slab 10 (span 2900 or 3500 mm, width 1500 mm) with an old "WW-集中标注" dimension (12), an old lifting symbol (11),
        /// marker lines (13 thin and long, 14 thick of 176 mm, 15 thin and short) and the "板模板图" title (16).
        /// </summary>
        static string Model(int span, int trusses, double rotation) => $@"
  <Family Id='2' Name='预制板' Category='OST_GenericModel' />" + Type(3, span, trusses) + $@"
  <GraphicsStyle Id='5' Name='细线' />
  <GraphicsStyle Id='6' Name='WW_粗线' />
  <Family Id='7' Name='吊点符号' Category='OST_DetailComponents' />
  <FamilySymbol Id='8' Name='WW_TagBan吊点' Family='7' />
  <DimensionType Id='9' Name='WW-集中标注' />
  <FamilyInstance Id='10' Symbol='3' Point='10 20 0' Rotation='{rotation:R}' />
  <FamilyInstance Id='11' Symbol='8' Point='1 1 0' OwnerView='1' />
  <Dimension Id='12' DimensionType='9' OwnerView='1' Start='0 0 0' End='1 0 0' Points='0 0 0;0.5 0 0' />
  <DetailLine Id='13' LineStyle='5' Start='0 0 0' End='6 0 0' OwnerView='1' />
  <DetailLine Id='14' LineStyle='6' Start='0 0 0' End='{176 / 304.8:R} 0 0' OwnerView='1' />
  <DetailLine Id='15' LineStyle='5' Start='0 0 0' End='1 0 0' OwnerView='1' />
  <TextNote Id='16' Text='板模板图' Coord='12 15 0' OwnerView='1' />";

        /// <summary>A slab type 1500 mm wide of that span and truss count, of plate type 0.</summary>
        static string Type(int id, int span, int trusses) => $@"
  <FamilySymbol Id='{id}' Name='PB{id}' Family='2'>
    <Parameter Name='实际板跨' Double='{span / 304.8:R}' /><Parameter Name='实际板宽' Double='{1500 / 304.8:R}' />
    <Parameter Name='第一根桁架的位置距离上' Double='{210 / 304.8:R}' /><Parameter Name='桁架钢筋数' Integer='{trusses}' /><Parameter Name='板类型' Integer='0' />
    <Parameter Name='2#单向板参数l1' Double='{100 / 304.8:R}' /><Parameter Name='2#单向板参数l2' Double='{120 / 304.8:R}' />
    <Parameter Name='单向板参数l1' Double='{90 / 304.8:R}' /><Parameter Name='单向板参数l2' Double='{80 / 304.8:R}' />
  </FamilySymbol>";

        static T[] All<T>(Host host) => new FilteredElementCollector(host.Doc).OfClass(typeof(T)).Cast<T>().ToArray();

        static string[] Mm(Dimension dimension) => dimension.Segments.Cast<DimensionSegment>().Select(s => (s.Value.Value * 304.8).ToString("F0")).ToArray();

        [Fact]
        public void AShortSlabGetsFourLiftingPointsTicksThreeDimensionsAndItsTitleMoved()
        {
            var host = new Host(Model(2900, 3, 0), 10, 11, 12, 13, 14, 15, 16);

            host.Run(new Z02模板图标注());

            Assert.Null(host[11]);
            Assert.Null(host[12]);
            Assert.Null(host[13]);
            Assert.Null(host[14]);
            Assert.NotNull(host[15]);
            FamilyInstance[] symbols = All<FamilyInstance>(host).Where(i => i.Name == "WW_TagBan吊点").ToArray();
            Assert.Equal(4, symbols.Length);
            Assert.All(symbols, s => Assert.Equal("1", s.ownerViewId.ToString()));
            Assert.Equal(13, All<DetailLine>(host).Length);
            Dimension[] dimensions = All<Dimension>(host);
            Assert.Equal(3, dimensions.Length);
            Assert.Equal(new[] { "600", "1700", "600" }, Mm(dimensions[0]));
            Assert.Equal(new[] { "80", "1500", "90" }, Mm(dimensions[1]));
            Assert.Equal(new[] { "100", "2900", "120" }, Mm(dimensions[2]));
            Assert.Equal(15.8, ((TextNote)host[16]).Coord.Y, 9);
        }

        [Fact]
        public void ALongSlabOfFiveTrussesTurned90GetsNineTurnedPointsAndItsTitleMovedLeft()
        {
            var host = new Host(Model(3500, 5, 1.5707963267948966), 10, 16);

            host.Run(new Z02模板图标注());

            FamilyInstance[] symbols = All<FamilyInstance>(host).Where(i => i.Name == "WW_TagBan吊点").ToArray();
            Assert.Equal(10, symbols.Length);
            // The new ones are turned about the slab's point: 600 mm along the span becomes 600 mm along Y.
            var first = (LocationPoint)symbols[1].Location;
            Assert.Equal(10 - 210 / 304.8, first.Point.X, 9);
            Assert.Equal(20 + 600 / 304.8, first.Point.Y, 9);
            // The old dimension 12 was not selected and stays; the first new one runs along the turned top edge.
            Assert.Equal(new[] { "600", "1150", "1150", "600" }, Mm(All<Dimension>(host)[1]));
            Assert.Equal(11.2, ((TextNote)host[16]).Coord.X, 9);
        }

        [Fact]
        public void EachOfTwoSlabsGetsItsPointsTurnedAboutItselfAndTicksForItsOwnSpan()
        {
            // Slab 21: 3500 mm span at (40, 20) turned 90°, beside slab 10: 2900 mm span unturned.
            var host = new Host(Model(2900, 3, 0) + Type(20, 3500, 3) + @"
  <FamilyInstance Id='21' Symbol='20' Point='40 20 0' Rotation='1.5707963267948966' />", 10, 21, 16);

            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, host.Run(new Z02模板图标注()));

            LocationPoint[] points = All<FamilyInstance>(host).Where(i => i.Name == "WW_TagBan吊点" && !i.Id.Equals(new ElementId(11)))
                .Select(i => (LocationPoint)i.Location).ToArray();
            Assert.Equal(10, points.Length);
            Assert.Equal(10 + 600 / 304.8, points[0].Point.X, 9);
            Assert.Equal(0, points[0].Rotation, 9);
            Assert.Equal(40 - 210 / 304.8, points[4].Point.X, 9);
            Assert.Equal(20 + 600 / 304.8, points[4].Point.Y, 9);
            // 8 ticks each, 4 above the short slab and 5 above the long one, beside the unselected lines 13, 14 and 15.
            Assert.Equal(28, All<DetailLine>(host).Length);
        }

        [Fact]
        public void WithoutTheTitleSelectedItFails()
        {
            var host = new Host(Model(2900, 3, 0), 10);

            Assert.Equal(Autodesk.Revit.UI.Result.Failed, host.Run(new Z02模板图标注()));
        }
    }
}