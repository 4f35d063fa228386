/*
 * Builds one precast slab PB1, turned 90° with a nested concrete element, plus a 附加筋 family, then
 * runs Z11自动附加钢筋. It checks where the 附加筋-直筋（单） bars stand, how they are turned, what parameters
 * they carry, and which setups make the run fail without leaving any bar.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z11自动附加钢筋Tests
    {
        /// <summary>A slab 10 ft by 5 ft at (10, 20) turned 90°, trusses 0.5 ft from each edge on bars at 0.5 ft spacing from b1 0.5 ft.</summary>
        const string Model = @"
  <Family Id='2' Name='预制板' Category='OST_GenericModel' />
  <FamilySymbol Id='3' Name='PB1' Family='2'>
    <Parameter Name='桁架钢筋数' Integer='2' /><Parameter Name='实际板宽' Double='5' /><Parameter Name='实际板跨' Double='10' />
    <Parameter Name='第一根桁架的位置距离下' Double='0.5' /><Parameter Name='第一根桁架的位置距离上' Double='0.5' />
    <Parameter Name='b1' Double='0.5' /><Parameter Name='X向分布筋间距' Double='0.5' /><Parameter Name='2#钢筋数' Integer='9' />
    <Parameter Name='桁架是否替换2#钢筋' Integer='1' /><Parameter Name='2#筋类型' Integer='0' />
    <Parameter Name='2#δ1' Double='0.2' /><Parameter Name='2#δ2' Double='0.2' />
    <Parameter Name='2#单向板参数l1' Double='0.25' /><Parameter Name='2#单向板参数l2' Double='0.25' />
    <Parameter Name='2#双向板参数l1' Double='0.3' /><Parameter Name='2#双向板参数l2' Double='0.3' />
    <Parameter Name='2#钢筋直径' Double='0.03' /><Parameter Name='桁架是否下移' String='否' /><Parameter Name='预制板厚' Double='0.2' />
  </FamilySymbol>
  <Family Id='4' Name='板混凝土' Category='OST_GenericModel' />
  <FamilySymbol Id='5' Name='板混凝土' Family='4' />
  <FamilyInstance Id='6' Symbol='5' Point='10 20 0' BoxMin='0 0 0' BoxMax='10 5 0.2' />
  <Family Id='7' Name='附加筋' Category='OST_GenericModel'>
    <Parameter Name='钢筋类型' Integer='0' /><Parameter Name='钢筋直径' Double='0' /><Parameter Name='钢筋长度' Double='0' />
    <Parameter Name='板厚' Double='0' /><Parameter Name='上钢筋平直段长度' Double='0' /><Parameter Name='下钢筋平直段长度' Double='0' />
    <Parameter Name='钢筋转弯半径' Double='0' /><Parameter Name='GJTypeID' String='' /><Parameter Name='钢筋位置' Double='0' />
  </Family>
  <FamilySymbol Id='8' Name='附加筋-直筋（单）' Family='7' />
  <FamilyInstance Id='10' Symbol='3' Point='10 20 0' Rotation='1.5707963267948966' SubComponents='6' />
  <TextNote Id='30' Text='说明' OwnerView='1' />";

        /// <summary>
        /// Gathers every placed bar by its type name, in collector order, which the tests index
        /// into.
        /// </summary>
        static FamilyInstance[] Bars(Host host) => new FilteredElementCollector(host.Doc).OfClass(typeof(FamilyInstance))
            .Cast<FamilyInstance>().Where(i => i.Name == "附加筋-直筋（单）").ToArray();

        [Fact]
        public void BarsGoAtBothEndsOfEachTrussOnABarTurnedWithTheSlab()
        {
            // Text note 30 is selected alongside slab 10, and the run still succeeds.
            var host = new Host(Model, 10, 30);

            Assert.Equal(Result.Succeeded, host.Run(new Z11自动附加钢筋()));

            FamilyInstance[] bars = Bars(host);
            // Two trusses, with a bar at each end of each, make 4.
            Assert.Equal(4, bars.Length);
            // Unturned, the start-end bars stand at x 0.734 ft from the slab and y 0.5 and 4.5 ft; turned 90° about it.
            var near = (LocationPoint)bars[0].Location;
            // Turning the unturned point (0.734, 0.5) by 90° about (10, 20) gives (10 − 0.5, 20 +
            // 0.734) = (9.5, 20.734).
            Assert.Equal(9.5, near.Point.X, 9);
            Assert.Equal(20.734251968503937, near.Point.Y, 9);
            Assert.Equal(1.5707963267948966, near.Rotation, 9);
            // The second truss, 0.5 ft below the 5 ft edge, stands at y 4.5 and turns to x 10 −
            // 4.5 = 5.5.
            Assert.Equal(5.5, ((LocationPoint)bars[1].Location).Point.X, 9);
            // The far end's bar stands 9.265 ft along the unturned slab, so it turns to y 20 +
            // 9.265.
            Assert.Equal(29.26492782152231, ((LocationPoint)bars[3].Location).Point.Y, 9);
            Assert.Equal("600", bars[0].LookupParameter("钢筋长度").AsValueString());
            Assert.Equal("601", bars[2].LookupParameter("钢筋长度").AsValueString());
            // The position is 0.0492 ft, which is 15 mm, plus the 2# bar diameter of 0.03 ft.
            Assert.Equal(0.049212598425196846 + 0.03, bars[0].LookupParameter("钢筋位置").AsDouble(), 12);
            Assert.Equal("12001", bars[0].LookupParameter("GJTypeID").AsString());
        }

        [Fact]
        public void BarsGoOnEveryTrussWhoseOffsetEqualsABarsInMillimetres()
        {
            // W12's layout for 2000 mm at 150 mm: b1 90 mm, trusses at 210, 690, 1290 and 1790 mm; 690 = 90 + 4 × 150 and 1290 = 90 + 8 × 150.
            var host = new Host(Model.Replace("Integer='2' /><Parameter Name='实际板宽' Double='5'", "Integer='4' /><Parameter Name='实际板宽' Double='6.5616797900262469'")
                .Replace("Double='0.5' /><Parameter Name='第一根桁架的位置距离上' Double='0.5'", "Double='0.68897637795275624' /><Parameter Name='第一根桁架的位置距离上' Double='0.68897637795275624'"
                    + " /><Parameter Name='第二根桁架与第一根桁架的距离下使用值' Double='1.5748031496062986' /><Parameter Name='第二根桁架与第一根桁架的距离上使用值' Double='1.6404199475065613'")
                .Replace("'b1' Double='0.5' /><Parameter Name='X向分布筋间距' Double='0.5'", "'b1' Double='0.29527559055118147' /><Parameter Name='X向分布筋间距' Double='0.49212598425196846'"), 10);

            // Trusses at 210 and 1790 mm must get no bars: 120 and 1700 mm past b1 are not
            // multiples of 150.
            Assert.Equal(Result.Succeeded, host.Run(new Z11自动附加钢筋()));

            // Turned 90° about x 10 ft, so an offset y from the lower edge stands at x 10 − y.
            Assert.Equal(new[] { 690.0, 1290.0, 690.0, 1290.0 },
                Bars(host).Select(b => Math.Round((10 - ((LocationPoint)b.Location).Point.X) * 304.8, 6)));
        }

        [Fact]
        public void ABarTypeNeverPlacedIsActivatedFirst()
        {
            // Bar type 8 starts inactive, and the run still places all 4 bars.
            var host = new Host(Model.Replace("Family='7' />", "Family='7' Active='false' />"), 10);

            Assert.Equal(Result.Succeeded, host.Run(new Z11自动附加钢筋()));

            Assert.Equal(4, Bars(host).Length);
        }

        [Fact]
        public void ASlabWithoutItsNestedSlabNeedsItOnlyForBarsAndABarThatCannotBeMadeFailsTheCommand()
        {
            // Dropping SubComponents leaves slab 10 without its nested concrete element.
            string withoutNested = Model.Replace(" SubComponents='6'", "");
            var host = new Host(withoutNested.Replace("'桁架是否替换2#钢筋' Integer='1'", "'桁架是否替换2#钢筋' Integer='0'"), 10);
            // With the replace flag off no bars are needed, so the missing nested element does no
            // harm.
            Assert.Equal(Result.Succeeded, host.Run(new Z11自动附加钢筋()));

            host = new Host(withoutNested, 10);
            // With the flag on, the missing nested element fails the run and leaves no bar behind.
            Assert.Equal(Result.Failed, host.Run(new Z11自动附加钢筋()));
            Assert.Empty(Bars(host));

            // Removing GJTypeID from the bar family makes a bar that cannot be made, which also
            // fails the run with no bar left.
            host = new Host(Model.Replace("<Parameter Name='GJTypeID' String='' />", ""), 10);
            Assert.Equal(Result.Failed, host.Run(new Z11自动附加钢筋()));
            Assert.Empty(Bars(host));
        }

        [Fact]
        public void NoBarsWithoutTheReplaceFlagAndFailedForATrussCountOutside2To6()
        {
            var host = new Host(Model.Replace("'桁架是否替换2#钢筋' Integer='1'", "'桁架是否替换2#钢筋' Integer='0'"), 10);
            Assert.Equal(Result.Succeeded, host.Run(new Z11自动附加钢筋()));
            Assert.Empty(Bars(host));

            // 7 trusses lies outside 2 to 6, so the run fails and places none.
            host = new Host(Model.Replace("'桁架钢筋数' Integer='2'", "'桁架钢筋数' Integer='7'"), 10);
            Assert.Equal(Result.Failed, host.Run(new Z11自动附加钢筋()));
            Assert.Empty(Bars(host));
        }
    }
}
