/*
 * Reworks tables built from grouped text notes, all inside one transaction named "事务名称". Notes
 * whose text equals a generic model instance's name become "参数信息", and notes reading "底板编号" become
 * "参数名称". Each renamed info note is then moved to the X of the title note in its group, and every
 * group holding a note reading "构件数量统计表" is deleted. A FailuresProcessing handler, active only
 * while the command runs, deletes warnings from that transaction so the commit proceeds.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z01整理统计表 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {

            // The handler is added for this run and removed before the command returns.
            revit.Application.Application.FailuresProcessing += new EventHandler<FailuresProcessingEventArgs>(OnFailuresProcessing);

            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Document doc = uidoc.Document;

            FilteredElementCollector col1 = new FilteredElementCollector(doc);
            // Both collectors span the whole document, not only the active view.
            col1.OfCategory(BuiltInCategory.OST_TextNotes).OfClass(typeof(TextElement));

            FilteredElementCollector col2 = new FilteredElementCollector(doc);
            col2.OfCategory(BuiltInCategory.OST_GenericModel).OfClass(typeof(FamilyInstance));

            List<ElementId> tableTitle = new List<ElementId>();

            List<ElementId> infoName = new List<ElementId>();

            List<ElementId> deleteId = new List<ElementId>();

            


            try
            {
                // This name must equal the string OnFailuresProcessing passes to DeleteWarning; if
                // they differ, the warnings of this transaction are no longer removed.
                using (Transaction trans = new Transaction(doc, "事务名称"))
                {
                    trans.Start();

                    // Titles are renamed only inside this loop, so with no generic model instances
                    // no note changes at all. A note is renamed on its first match, so later
                    // instances no longer see its old text, and a title enters tableTitle once.
                    foreach (FamilyInstance fm in col2)
                    {
                        string str = fm.Name.ToString();

                        foreach (TextElement text in col1)
                        {
                            if (text.Text.ToString() == str)
                            {
                                // A failure to set this note's text is swallowed, and the note is
                                // not recorded, so it is not moved later.
                                try
                                {
                                    text.Text = "参数信息";

                                    infoName.Add(text.Id);
                                }
                                catch
                                {

                                }
                            }

                            else if (text.Text.ToString() == "底板编号")
                            {
                                text.Text = "参数名称";

                                tableTitle.Add(text.Id);
                            }

                           else
                            {
                                continue;
                            }


                        }
                    }

                    // The text check skips a title that no longer reads "参数名称". That happens when
                    // a later instance name equalled it and the loop above turned it into "参数信息".
                    foreach (ElementId id in tableTitle)
                    {
                        TextElement textele = doc.GetElement(id) as TextElement;

                        if (textele.Text.ToString() == "参数名称")
                        {
                            XYZ xyz1 = textele.Coord;

                            XYZ sourceXYZ = new XYZ(xyz1.X, 0, 0);

                            XYZ newXYZ = new XYZ(xyz1.X, 0, 0);

                            foreach (ElementId id1 in infoName)
                            {
                                TextElement textele1 = doc.GetElement(id1) as TextElement;

                                // Each table is a group, so an info note lines up under the
                                // title of its own group.
                                if (textele1.Text.ToString() == "参数信息" && textele1.GroupId.Equals(textele.GroupId))
                                {
                                    XYZ xyz2 = textele1.Coord;

                                    // Each info note takes the title's X and keeps its own Y and
                                    // Z.
                                    XYZ newXYZ1 = new XYZ(xyz1.X, xyz2.Y, xyz2.Z);

                                    textele1.Coord = newXYZ1;

                                }

                                else
                                {
                                    continue;
                                }


                            }
                        }
                        else
                        {
                            continue;
                        }
                    }




                    // Texts are read again after the renames, so only a note that still reads
                    // "构件数量统计表" marks its group for deletion.
                    foreach (TextElement text in col1)
                    {
                        if (text.Text.ToString() == "构件数量统计表")
                        {
                            // A note outside any group gives InvalidElementId, which is not
                            // deleted, and a group is listed once however many such notes it holds.
                            ElementId id = text.GroupId;

                            if (!id.Equals(ElementId.InvalidElementId) && !deleteId.Contains(id))
                            {
                                deleteId.Add(id);
                            }
                        }
                    }


                    // Deleting a group removes its members.
                    foreach (ElementId mm in deleteId)
                    {
                        doc.Delete(mm);
                    }




                    trans.Commit();
                }

                // Reached only when the transaction committed without an exception. Any exception,
                // including one from Commit, goes to the dialog below, and disposing the
                // uncommitted transaction rolls its changes back.
                TaskDialog.Show("提示", "恭喜你，统计表整理完毕！！！");


            }

            catch (Exception e)
            {
                TaskDialog.Show("错误提示", e.ToString());
            }

            // Placed after the try/catch so the handler is removed on both the success and the
            // error path. A new delegate for the same method and instance is equal to the one
            // added, so removal works.
            revit.Application.Application.FailuresProcessing -= new EventHandler<FailuresProcessingEventArgs>(OnFailuresProcessing);





            return Result.Succeeded;
        }



        /// <summary>
        /// Runs for every FailuresProcessing event while registered, but acts only when the failing
        /// transaction's name equals strTrans. In that case it deletes each warning-severity
        /// message and asks Revit to proceed with the commit. Messages of other severities stay in
        /// place. Other transactions, or events with no messages, get Continue.
        /// </summary>
        public static void DeleteWarning(string strTrans, FailuresProcessingEventArgs e)
        {
            FailuresAccessor failuresAccessor = e.GetFailuresAccessor();

            string transactionName = failuresAccessor.GetTransactionName();

            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();

            if (failures.Count == 0)
            {
                // 没有警告需要处理  
                e.SetProcessingResult(FailureProcessingResult.Continue);

            }
            else if (transactionName.Equals(strTrans))
            {

                foreach (FailureMessageAccessor f in failures)
                    if (f.GetSeverity() == FailureSeverity.Warning)
                        failuresAccessor.DeleteWarning(f);

                e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
            }
            else
                e.SetProcessingResult(FailureProcessingResult.Continue);
        }

        /// <summary>  
        /// 引发FailuresProcessing事件时，会调用这个方法  
        /// </summary>  
        /// <param name="sender">s为事务处理的当前活动实例</param>  
        /// <param name="e">事件参数</param>  
        private void OnFailuresProcessing(
            object sender, FailuresProcessingEventArgs e)
        { DeleteWarning("事务名称", e); }
    }
}
