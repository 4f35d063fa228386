using System.Linq;
using Autodesk.Revit.DB;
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
            Assert.Same(Type(10), Type(11));
            Assert.Equal("0.8", Type(10).LookupParameter("b").AsDouble().ToString());
            Assert.Equal("KL2-C30", Type(12).Name);
            Assert.Equal("5", Type(14).Id.ToString());
            Assert.Single(new FilteredElementCollector(host.Doc).OfClass(typeof(FamilySymbol)), e => e.Name == "KL1-C30");
        }
    }
}
