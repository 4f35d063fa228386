/*
 * Checks that W004批量复制替换 moves each selected instance to a C30 type in its own family, duplicating
 * a type only when none exists yet.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class W004批量复制替换Tests
    {
        [Fact]
        public void EachInstanceGetsItsC30TypeDuplicatedOnceOrReused()
        {
            var host = new Host(FramingModel.Xml, 10, 11, 12, 14);

            host.Run(new W004批量复制替换());

            FamilySymbol Type(int id) => ((FamilyInstance)host[id]).Symbol;
            Assert.Equal("KL1-C30", Type(10).Name);
            // Instances 10 and 11 end on the very same type object, so the second reused the
            // duplicate made for the first; that type holds b = 0.8.
            Assert.Same(Type(10), Type(11));
            Assert.Equal("0.8", Type(10).LookupParameter("b").AsDouble().ToString());
            Assert.Equal("KL2-C30", Type(12).Name);
            Assert.Equal("5", Type(14).Id.ToString());
            Assert.Single(new FilteredElementCollector(host.Doc).OfClass(typeof(FamilySymbol)), e => e.Name == "KL1-C30");
        }

        [Fact]
        public void AnUnplacedC30TypeIsReusedAnotherFamilysIsNotAndANonInstanceIsSkipped()
        {
            // KL4-C30 (71) has no instance; KL5-C30 (73) belongs to the family 次梁; 60 is a text note.
            var host = new Host(FramingModel.Xml + @"
  <FamilySymbol Id='70' Name='KL4-C35' Family='2' />
  <FamilySymbol Id='71' Name='KL4-C30' Family='2' />
  <Family Id='72' Name='次梁' Category='OST_StructuralFraming' />
  <FamilySymbol Id='73' Name='KL5-C30' Family='72' />
  <FamilySymbol Id='74' Name='KL5-C35' Family='2' />
  <FamilyInstance Id='75' Symbol='70' />
  <FamilyInstance Id='76' Symbol='73' />
  <FamilyInstance Id='77' Symbol='74' />", 60, 75, 77);

            Assert.Equal(Result.Succeeded, host.Run(new W004批量复制替换()));

            FamilySymbol Type(int id) => ((FamilyInstance)host[id]).Symbol;
            // Instance 75 switches to the unplaced KL4-C30 (71) of the same family instead of a
            // fresh copy. Instance 77 gets a new KL5-C30 in family 梁 because 73 lives in 次梁, and
            // the run still succeeds with 60 selected.
            Assert.Equal("71", Type(75).Id.ToString());
            Assert.Equal("KL5-C30", Type(77).Name);
            Assert.Equal("梁", Type(77).FamilyName);
        }
    }
}
