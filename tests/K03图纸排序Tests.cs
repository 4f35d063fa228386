/*
 * Checks that K03图纸排序 renames selected sheets to a typed prefix plus their rank by number key, and
 * checks the key builder directly. Host.Answer is called before Run because its timer fills the
 * dialog while Execute is still running; a null answer presses Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using IXRIRIO._03开发过程版;
using Xunit;

namespace IXRIRIO.Tests
{
    public class K03图纸排序Tests
    {
        [Fact]
        public void SelectedSheetsAreNamedPrefixPlusTheirPlaceByNumberLetterAndFigure()
        {
            var host = new Host(SheetsModel.Xml, 21, 22, 23, 24);
            Host.Answer<K03图纸排序窗口>("结施-");

            // Keys rank as 1A00 (sheet 23), 1B02 (22), 2A00 (21) and 3A00 (24), which gives the
            // names 1 to 4 after the prefix.
            Assert.Equal(Result.Succeeded, host.Run(new K03图纸排序()));

            // DSTU-2, DSTU-1B：图2, DSTU-1, DSTU-003
            Assert.Equal("结施-3", host.Value(21, "图纸名称"));
            Assert.Equal("结施-2", host.Value(22, "图纸名称"));
            Assert.Equal("结施-1", host.Value(23, "图纸名称"));
            Assert.Equal("结施-4", host.Value(24, "图纸名称"));
        }

        [Fact]
        public void CancelReturnsCancelledAndANonSheetInTheSelectionFailsAndChangesNothing()
        {
            var host = new Host(SheetsModel.Xml, 21, 22);
            Host.Answer<K03图纸排序窗口>(null);
            Assert.Equal(Result.Cancelled, host.Run(new K03图纸排序()));

            // Element 10 is a family instance, not a sheet, so the run fails and sheet 21 keeps
            // its old name.
            host = new Host(SheetsModel.Xml, 21, 10);
            Host.Answer<K03图纸排序窗口>("结施-");
            Assert.Equal(Result.Failed, host.Run(new K03图纸排序()));

            Assert.Equal("PB1详图", host.Value(21, "图纸名称"));
        }

        [Fact]
        public void LeadingZerosAndAnExplicitAGiveTheSameKeysAsTheNumberWithout()
        {
            // GetBianHao returns the keys sorted rather than in input order; 001B：图2 becomes 1 for
            // the number, B for the letter and 02 for the figure.
            Assert.Equal(new List<string> { "1A00", "1B02", "3A00" },
                K03图纸排序.GetBianHao(new List<string> { "DSTU-003", "DSTU-001B：图2", "DSTU-001" }));
            Assert.Equal("1B02", K03图纸排序.Bian("DSTU-001B：图2"));
            Assert.Equal("1A00", K03图纸排序.Bian("DSTU-1"));
            Assert.Equal(new List<string> { "1A00", "2A00", "2B00", "3A00" },
                K03图纸排序.GetBianHao(new List<string> { "DSTU-003", "DSTU-002B", "DSTU-002A", "DSTU-001" }));
        }

        [Fact]
        public void AFigureWithoutDigitsCountsAsNoFigureAndFigure1And10GetTheirOwnPlaces()
        {
            var names = new List<string> { "DSTU-001：图10", "DSTU-001：图1", "DSTU-001：图2", "DSTU-002：平面坐标二" };
            List<string> keys = K03图纸排序.GetBianHao(names);

            // Figures are padded to two digits so 01, 02 and 10 sort as numbers; 平面坐标二 has no
            // digits and gets 00.
            Assert.Equal(new List<string> { "1A01", "1A02", "1A10", "2A00" }, keys);
            Assert.Equal(new[] { 2, 0, 1, 3 }, names.Select(o => keys.IndexOf(K03图纸排序.Bian(o))));
        }
    }
}
