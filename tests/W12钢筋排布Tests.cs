using System.Linq;
using Xunit;

namespace IXRIRIO.Tests
{
    public class W12钢筋排布Tests
    {
        /// <summary>Slab types 1200, 1500 and 3200 mm wide with 200 mm bar spacing, one instance each (13, 15, 17).</summary>
        static string Model() => "<Family Id='2' Name='预制板' Category='OST_GenericModel' />"
            + Type(3, 1200, 2900) + Type(5, 1500, 3000) + Type(7, 3200, 4000) + "<TextNote Id='30' Text='说明' OwnerView='1' />";

        static string Type(int id, int width, int span, int xSpacing = 200)
        {
            string[] lengths = { "b1", "a1", "4#筋距上", "4#筋距下", "3#筋距板边右", "3#筋距板边左", "第一根桁架的位置距离上", "第一根桁架的位置距离下",
                "第二根桁架与第一根桁架的距离下", "第二根桁架与第一根桁架的距离上", "第三根桁架与第二根桁架的距离下" };
            string[] integers = { "桁架钢筋数", "桁架是否替换2#钢筋", "吊点类型", "吊点数" };
            return $@"
  <FamilySymbol Id='{id}' Name='PB{width}' Family='2'>
    <Parameter Name='实际板宽' Double='{width / 304.8:R}' /><Parameter Name='实际板跨' Double='{span / 304.8:R}' />
    <Parameter Name='X向分布筋间距' Double='{xSpacing / 304.8:R}' /><Parameter Name='Y向分布筋间距' Double='{200 / 304.8:R}' />"
                + string.Concat(lengths.Select(n => $"<Parameter Name='{n}' Double='0' />"))
                + string.Concat(integers.Select(n => $"<Parameter Name='{n}' Integer='0' />")) + $@"
  </FamilySymbol>
  <FamilyInstance Id='{id + 10}' Symbol='{id}' />";
        }

        static string Mm(Host host, int id, string parameter) => host.Value(id, parameter);

        [Fact]
        public void WithBothAnswersYesEachSlabTypeGetsItsLayout()
        {
            var host = new Host(Model(), 13, 15, 17, 30);

            host.Run(new W12钢筋排布(), "Yes\nYes\n");

            // 1200 mm: 2 trusses at 310 mm, b1 190 mm with 4# edges 40 / 20 mm, 2 lifting points.
            Assert.Equal(new[] { "2", "310", "310", "190", "40", "20", "140", "0", "2" },
                new[] { "桁架钢筋数", "第一根桁架的位置距离上", "第一根桁架的位置距离下", "b1", "4#筋距下", "4#筋距上", "a1", "桁架是否替换2#钢筋", "吊点数" }.Select(p => Mm(host, 3, p)));
            // 1500 mm: 3 trusses, the middle one on a distribution bar, so the replace flag is 1; a 3000 mm span takes 3 lifting points.
            Assert.Equal(new[] { "3", "210", "530", "140", "190", "40", "20", "1", "3" },
                new[] { "桁架钢筋数", "第一根桁架的位置距离下", "第二根桁架与第一根桁架的距离下", "b1", "a1", "3#筋距板边左", "3#筋距板边右", "桁架是否替换2#钢筋", "吊点数" }.Select(p => Mm(host, 5, p)));
            // 3200 mm gives 6 trusses, which it warns it cannot lay out.
            Assert.Equal("6", Mm(host, 7, "桁架钢筋数"));
            Assert.Equal("0", Mm(host, 7, "第一根桁架的位置距离上"));
            Assert.Contains("警告：桁架数量数量太多无法处理！", host.Output);
        }

        [Fact]
        public void FiveTrussesAreComparedWithTheBarsWhereTheirParametersPutThem()
        {
            // 2990 mm at 100 mm: trusses 300 mm from the edges; none stands on a bar.
            var host = new Host("<Family Id='2' Name='预制板' Category='OST_GenericModel' />" + Type(3, 2990, 3000, 100), 13);
            host.Run(new W12钢筋排布(), "Yes\nYes\n");
            Assert.Equal("300", Mm(host, 3, "第一根桁架的位置距离下"));
            Assert.Equal("0", Mm(host, 3, "桁架是否替换2#钢筋"));

            // 2770 mm at 220 mm: the edge distance grows from 185 to 195 mm to keep the upper gap under 601 mm, so no truss
            // stands on the bar at 2585 mm.
            host = new Host("<Family Id='2' Name='预制板' Category='OST_GenericModel' />" + Type(3, 2770, 3000, 220), 13);
            host.Run(new W12钢筋排布(), "No\nYes\n");
            Assert.Equal("195", Mm(host, 3, "第一根桁架的位置距离下"));
            Assert.Equal("0", Mm(host, 3, "桁架是否替换2#钢筋"));
        }

        [Fact]
        public void WithBothAnswersNoNoFirstBarsAreLaidAndNoTrussReplacesABar()
        {
            var host = new Host(Model(), 15);

            host.Run(new W12钢筋排布(), "No\nNo\n");

            Assert.Equal("0", Mm(host, 5, "a1"));
            Assert.Equal("180", Mm(host, 5, "第一根桁架的位置距离下"));
            Assert.Equal("0", Mm(host, 5, "桁架是否替换2#钢筋"));
        }

        [Fact]
        public void AGirderOnTheLastBarReachedByAnotherSumSetsTheReplaceFlag()
        {
            // 1600 mm at 180 mm spacing: the girder at 1600 − 180 and the last bar at 1600 − 160 − 20 both stand at 1420 mm.
            var host = new Host("<Family Id='2' Name='预制板' Category='OST_GenericModel' />" + Type(3, 1600, 3650, 180), 13);

            host.Run(new W12钢筋排布(), "No\nYes\n");

            Assert.Equal("1", Mm(host, 3, "桁架是否替换2#钢筋"));
        }
    }
}
