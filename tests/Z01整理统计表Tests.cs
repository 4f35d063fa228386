/*
 * Checks Z01整理统计表, which tidies a schedule drawn with text notes, and its DeleteWarning failure
 * handler. Notes whose text is a placed type name become 参数信息 and line up on X with the 底板编号
 * title, which becomes 参数名称. A group holding a 构件数量统计表 note is deleted. DeleteWarning is called
 * directly with hand-built failure arguments rather than through a transaction.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Xunit;

namespace IXRIRIO.Tests
{
    public class Z01整理统计表Tests
    {
        /// <summary>
        /// PB1 and PB2 are the type names of instances 10 and 11; 备注 matches none, so it keeps its
        /// text and place.
        /// </summary>
        const string Model = @"
  <Family Id='2' Name='预制板' Category='OST_GenericModel' />
  <FamilySymbol Id='3' Name='PB1' Family='2' />
  <FamilySymbol Id='4' Name='PB2' Family='2' />
  <FamilyInstance Id='10' Symbol='3' />
  <FamilyInstance Id='11' Symbol='4' />
  <TextNote Id='20' Text='底板编号' Coord='5 10 0' OwnerView='1' />
  <TextNote Id='21' Text='PB1' Coord='7 8 0' OwnerView='1' />
  <TextNote Id='22' Text='PB2' Coord='6.5 6 0' OwnerView='1' />
  <TextNote Id='23' Text='备注' Coord='9 6 0' OwnerView='1' />
  <TextNote Id='24' Text='构件数量统计表' OwnerView='1' />
  <TextNote Id='25' Text='数量' OwnerView='1' />
  <Group Id='40' Members='24 25' OwnerView='1' />";

        [Fact]
        public void NotesNamedAfterInstancesLineUpUnderTheTitleAndTheCountTableGoes()
        {
            var host = new Host(Model);

            host.Run(new Z01整理统计表());

            var title = (TextNote)host[20];
            var info = (TextNote)host[22];
            Assert.Equal("参数名称", title.Text);
            Assert.Equal("参数信息", ((TextNote)host[21]).Text);
            Assert.Equal("参数信息", info.Text);
            // Note 22 takes the title's X of 5 but keeps its own Y of 6.
            Assert.Equal(5, info.Coord.X);
            Assert.Equal(6, info.Coord.Y);
            Assert.Equal("备注", ((TextNote)host[23]).Text);
            // Group 40 goes together with both of its member notes, including 25, whose text
            // matches nothing.
            Assert.Null(host[40]);
            Assert.Null(host[24]);
            Assert.Null(host[25]);
            Assert.Contains("恭喜你，统计表整理完毕！！！", host.Output);
        }

        [Fact]
        public void ACountTableOutsideAGroupStaysAndAGroupHoldingTwoIsDeletedOnce()
        {
            // With 24 outside every group, neither it nor group 40 is deleted, yet the run still
            // finishes.
            var host = new Host(Model.Replace("Members='24 25'", "Members='25'"));

            host.Run(new Z01整理统计表());

            Assert.Contains("恭喜你，统计表整理完毕！！！", host.Output);
            Assert.Equal("参数名称", ((TextNote)host[20]).Text);
            Assert.NotNull(host[24]);
            Assert.NotNull(host[40]);

            // Two matching notes now point to the same group, which must be deleted once without
            // the run failing.
            host = new Host(Model.Replace("Text='数量'", "Text='构件数量统计表'"));

            host.Run(new Z01整理统计表());

            Assert.Contains("恭喜你，统计表整理完毕！！！", host.Output);
            Assert.Null(host[40]);
        }

        [Fact]
        public void EachTablesInfoNotesLineUpUnderTheTitleOfItsOwnGroup()
        {
            // Groups 41 and 42 each hold a title, so alignment follows the title in the same
            // group: 27 goes to 30, not to the 5 of the first title.
            var host = new Host(Model + @"
  <TextNote Id='26' Text='底板编号' Coord='30 10 0' OwnerView='1' />
  <TextNote Id='27' Text='PB1' Coord='33 8 0' OwnerView='1' />
  <Group Id='41' Members='20 21 22 23' OwnerView='1' />
  <Group Id='42' Members='26 27' OwnerView='1' />");

            host.Run(new Z01整理统计表());

            Assert.Equal(5, ((TextNote)host[21]).Coord.X);
            Assert.Equal(5, ((TextNote)host[22]).Coord.X);
            Assert.Equal(30, ((TextNote)host[27]).Coord.X);
        }

        [Fact]
        public void WarningsAreDeletedOnlyForTheNamedTransaction()
        {
            // Builds arguments whose accessor reports the given transaction name and that many
            // default messages, which DeleteWarning treats as warnings.
            FailuresProcessingEventArgs Args(string transaction, int warnings)
            {
                var messages = new List<FailureMessageAccessor>();
                for (int i = 0; i < warnings; i++)
                    messages.Add(new FailureMessageAccessor());
                return new FailuresProcessingEventArgs(new FailuresAccessor(transaction, messages));
            }

            var named = Args("事务名称", 2);
            Z01整理统计表.DeleteWarning("事务名称", named);
            Assert.Equal(FailureProcessingResult.ProceedWithCommit, named.ProcessingResult);
            Assert.Empty(named.GetFailuresAccessor().GetFailureMessages());

            // A different transaction name leaves both warnings and the Continue result.
            var other = Args("trans", 2);
            Z01整理统计表.DeleteWarning("事务名称", other);
            Assert.Equal(FailureProcessingResult.Continue, other.ProcessingResult);
            Assert.Equal(2, other.GetFailuresAccessor().GetFailureMessages().Count);

            // The error is kept while the warning beside it is deleted.
            var errorAndWarning = new FailuresProcessingEventArgs(new FailuresAccessor("事务名称",
                new List<FailureMessageAccessor> { new FailureMessageAccessor(FailureSeverity.Error), new FailureMessageAccessor() }));
            Z01整理统计表.DeleteWarning("事务名称", errorAndWarning);
            Assert.Equal(FailureSeverity.Error, Assert.Single(errorAndWarning.GetFailuresAccessor().GetFailureMessages()).GetSeverity());

            var none = Args("事务名称", 0);
            // The result is preset to ProceedWithCommit, so the assert shows that with no warnings
            // DeleteWarning sets Continue itself.
            none.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
            Z01整理统计表.DeleteWarning("事务名称", none);
            Assert.Equal(FailureProcessingResult.Continue, none.ProcessingResult);
        }
    }
}
