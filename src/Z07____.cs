/*
 * Replaces the text of notes that exactly match a string entered in a dialog. The form Z07修改字符窗口
 * supplies the text to find (inputStr) and its replacement (huanStr). Each matching text note in
 * the document is then changed in its own transaction named "事务名称". The FailuresProcessing handler
 * registered for this run deletes warnings raised by those transactions.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z07修改字符 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {

            // The handler is added for this run and removed before the command returns.
            revit.Application.Application.FailuresProcessing += new EventHandler<FailuresProcessingEventArgs>(OnFailuresProcessing);

            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            FilteredElementCollector id1 = new FilteredElementCollector(doc);

            id1.OfCategory(BuiltInCategory.OST_TextNotes).OfClass(typeof(TextElement));


            FilteredElementCollector col = new FilteredElementCollector(doc);

            col.OfCategory(BuiltInCategory.OST_GenericModel).OfClass(typeof(FamilyInstance));

            List<ElementId> idlist = new List<ElementId>();

            List<ElementId> sel = new List<ElementId>();


            List<ElementId> modifyle = new List<ElementId>();

            string changeBeforestr = null;// 要修改的文字
            string changeAfterstr = null;//修改到的文字


            // 创建窗口将原文字 和修改之后的文字返回
            Z07修改字符窗口 char7 = new Z07修改字符窗口();

            // Cancelling leaves both strings null, so the exact comparison below matches no note
            // that has text, and nothing is changed.
            if (char7.ShowDialog() == DialogResult.OK)
            {
                changeBeforestr = char7.inputStr;

                changeAfterstr = char7.huanStr;
            }

            try
            {
                // The match covers the whole note text, so a note that only contains the search
                // string is not changed.
                foreach (TextElement item in id1)
                {
                    if (item.Text.ToString() == changeBeforestr)
                    {

                        // With one transaction per note, each commit stands alone: an exception
                        // stops the loop and rolls back only the note being edited, while notes
                        // already committed keep the new text. The name must equal the string
                        // OnFailuresProcessing passes, or warnings are kept.
                        using (Transaction trans = new Transaction(doc, "事务名称"))
                        {
                           
                            trans.Start();

                            item.Text = changeAfterstr;

                            idlist.Add(item.Id);


                            trans.Commit();


                        }

                    }

                    else
                    {
                        continue;

                    }


                }





            }

            catch (Exception ex)
            {
                TaskDialog.Show("a1", ex.ToString());

            }

            // Runs after the try/catch, so the handler is removed whether or not an exception
            // occurred.
            revit.Application.Application.FailuresProcessing -= new EventHandler<FailuresProcessingEventArgs>(OnFailuresProcessing);


            return Result.Succeeded;
        }



        /// <summary>
        /// Acts only on failures from a transaction named strTrans. For those, warning-severity
        /// messages are deleted and processing proceeds with the commit, while messages of other
        /// severities stay in place. Any other transaction, or an event with no messages, gets
        /// Continue.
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
        { DeleteWarning("事务名称", e); } }

}
