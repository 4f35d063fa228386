/*
 * Builds precast slab types and grouped table notes, runs Z10钢筋量统计, and reads the .xls it writes
 * beside the model, checking one row per slab type and the total weight in the output.
 */
using System.IO;
using Autodesk.Revit.UI;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z10钢筋量统计Tests
    {
        /// <summary>
        /// Each group holds a title note ending in a carriage return, a row, a 合计 total note and a
        /// note of another text type; the group id and first note id come from the caller.
        /// </summary>
        static string Table(int group, int first, string title, string total) => $@"
  <TextNote Id='{first}' Name='剖面字符_仿宋_3.0' Text='{title}&#13;' OwnerView='1' />
  <TextNote Id='{first + 1}' Name='剖面字符_仿宋_3.0' Text='1 8 2400' OwnerView='1' />
  <TextNote Id='{first + 2}' Name='剖面字符_仿宋_3.0' Text='合计:{total}' OwnerView='1' />
  <TextNote Id='{first + 3}' Name='仿宋_5.0' Text='说明' OwnerView='1' />
  <Group Id='{group}' Members='{first} {first + 1} {first + 2} {first + 3}' OwnerView='1' />";

        // DB1: 3000 x 2400 x 60 mm, two of them; DB2: 4000 x 2000 x 60 mm.
        const string Slabs = @"
  <Family Id='2' Name='预制板' Category='OST_GenericModel'><Parameter Name='编号' String='' /><Parameter Name='附件类型' String='' /></Family>
  <FamilySymbol Id='3' Name='DB1' Family='2'><Parameter Name='实际板跨' Double='9.84251968503937' /><Parameter Name='实际板宽' Double='7.874015748031495' /><Parameter Name='预制板厚' Double='0.19685039370078738' /></FamilySymbol>
  <FamilySymbol Id='4' Name='DB2' Family='2'><Parameter Name='实际板跨' Double='13.123359580052494' /><Parameter Name='实际板宽' Double='6.561679790026247' /><Parameter Name='预制板厚' Double='0.19685039370078738' /></FamilySymbol>
  <FamilyInstance Id='10' Symbol='3'><Parameter Name='编号' String='DB1' /><Parameter Name='附件类型' String='' /></FamilyInstance>
  <FamilyInstance Id='11' Symbol='3'><Parameter Name='编号' String='DB1' /><Parameter Name='附件类型' String='' /></FamilyInstance>
  <FamilyInstance Id='12' Symbol='4'><Parameter Name='编号' String='DB2' /><Parameter Name='附件类型' String='' /></FamilyInstance>";

        [Fact]
        public void TablesStandingSlabBySlabGiveARowForEachSlab()
        {
            var host = new Host(Slabs
                + Table(100, 101, "DB1底板配筋表", "30.5") + Table(110, 111, "DB1桁架钢筋表", "12.3")
                + Table(120, 121, "DB2底板配筋表", "40") + Table(130, 131, "DB2桁架钢筋表", "10"));
            // The expected file sits beside the document, with -含钢量统计表.xls in place of .rvt.
            string table = host.Doc.PathName.Replace(".rvt", "-含钢量统计表.xls");

            host.Run(new Z10钢筋量统计());

            // Rows are split on carriage returns and the last two are checked, so DB2's row must
            // be the final piece of the text.
            string[] rows = File.ReadAllText(table).Split('\r');
            // DB1 gives 30.5 + 12.3 = 42.8 kg of bars and 3.0 × 2.4 × 0.06 = 0.432 m³ of concrete,
            // so 42.8 / 0.432 = 99.074, with 2 instances.
            Assert.Equal("DB1,42.800,0.432,99.074,2", rows[rows.Length - 2]);
            Assert.Equal("DB2,50.000,0.480,104.167,1", rows[rows.Length - 1]);
            // 42.8 × 2 + 50 × 1 = 135.6 kg, each type's weight counted once per instance.
            Assert.Contains("总钢筋量：135.600kg", host.Output);
        }

        [Fact]
        public void AGroupWithoutATableAndATrussTableOfAnotherSlabReadFirstAreNoHindrance()
        {
            // Group 95 holds no table text; DB2's truss table comes before DB1's, after both bottom tables.
            var host = new Host(Slabs + @"
  <TextNote Id='90' Name='仿宋_5.0' Text='图例' OwnerView='1' /><Group Id='95' Members='90' OwnerView='1' />"
                + Table(100, 101, "DB1底板配筋表", "30.5") + Table(110, 111, "DB2底板配筋表", "40")
                + Table(120, 121, "DB2桁架钢筋表", "10") + Table(130, 131, "DB1桁架钢筋表", "12.3"));
            string table = host.Doc.PathName.Replace(".rvt", "-含钢量统计表.xls");

            // Group 95 and the changed order must neither fail the run nor alter the rows.
            Assert.Equal(Result.Succeeded, host.Run(new Z10钢筋量统计()));

            string[] rows = File.ReadAllText(table).Split('\r');
            Assert.Equal("DB1,42.800,0.432,99.074,2", rows[rows.Length - 2]);
            Assert.Equal("DB2,50.000,0.480,104.167,1", rows[rows.Length - 1]);
        }
    }
}
