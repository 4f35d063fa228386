/*
 * Deletes detail lines of one line style throughout the document. The collector gathers every
 * CurveElement in the Lines category, the loop keeps DetailLine instances whose name is exactly
 * "详图线", and all kept ids are deleted together in one transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class W001批量删除详图线 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            FilteredElementCollector col = new FilteredElementCollector(doc);//未区分详图线还是模型线

            col.OfCategory(BuiltInCategory.OST_Lines).OfClass(typeof(CurveElement));

            List<ElementId> list = new List<ElementId>();


            using (Transaction trans = new Transaction(doc, "trans"))
            {
                trans.Start();

                // If nothing matches, the transaction still starts and commits, leaving the model
                // unchanged.
                foreach (Element item in col)
                {
                    DetailLine line = item as DetailLine;//筛选详图线

                    if (line == null)
                    {
                        continue;
                    }

                    else {
                        if (line.Name.ToString() == "详图线")//筛选name 为默认详图线 去掉底图线和隐藏线
                        {
                            list.Add(item.Id);
                        }
                        else {
                            continue;
                        }
                    }
                   
                }

                // Ids are collected first and deleted only after the scan, so the document is not
                // changed while the collector is still being enumerated.
                foreach (ElementId id in list)
                {
                    doc.Delete(id);
                }


                trans.Commit();

            }
          

            return Result.Succeeded;
        }


    }
}
