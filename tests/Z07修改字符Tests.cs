/*
 * Tests the Z07修改字符 command, with its dialog answers scripted by Host.Answer, and the static
 * DeleteWarning handler it offers for failures.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z07修改字符Tests
    {
        /// <summary>
        /// Notes 11 and 12 hold exactly PB1, while 13 holds it only as part of a longer text.
        /// </summary>
        const string Notes = @"
  <TextNote Id='11' Name='仿宋_3.0' Text='PB1' OwnerView='1' />
  <TextNote Id='12' Name='仿宋_3.0' Text='PB1' OwnerView='1' />
  <TextNote Id='13' Name='仿宋_3.0' Text='PB1详图' OwnerView='1' />";

        [Fact]
        public void EveryNoteWhoseWholeTextEqualsTheSearchTextIsChanged()
        {
            var host = new Host(Notes);
            // The answer is given before Run: search text PB1, replacement PB3.
            Host.Answer<Z07修改字符窗口>("PB1", "PB3");

            Assert.Equal(Result.Succeeded, host.Run(new Z07修改字符()));

            Assert.Equal("PB3", ((TextNote)host[11]).Text);
            Assert.Equal("PB3", ((TextNote)host[12]).Text);
            Assert.Equal("PB1详图", ((TextNote)host[13]).Text);
        }

        [Fact]
        public void AnErrorIsLeftWhereTheWarningsOfTheNamedTransactionAreDeleted()
        {
            // The accessor carries the transaction name passed to DeleteWarning, one error, and
            // one message built without a severity.
            var e = new FailuresProcessingEventArgs(new FailuresAccessor("事务名称",
                new List<FailureMessageAccessor> { new FailureMessageAccessor(FailureSeverity.Error), new FailureMessageAccessor() }));

            Z07修改字符.DeleteWarning("事务名称", e);

            Assert.Equal(FailureSeverity.Error, Assert.Single(e.GetFailuresAccessor().GetFailureMessages()).GetSeverity());
        }

        [Fact]
        public void CancelChangesNothing()
        {
            var host = new Host(Notes);
            // A null answer stands for cancelling the dialog.
            Host.Answer<Z07修改字符窗口>(null);

            host.Run(new Z07修改字符());

            Assert.Equal("PB1", ((TextNote)host[11]).Text);
        }
    }
}
