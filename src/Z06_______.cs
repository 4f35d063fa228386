/*
 * Deletes selected dimensions of the type named "WW - 集中标注Short" whose "总长度" parameter exceeds 51
 * mm. Non-dimension elements, other dimension types and shorter dimensions stay untouched. All
 * deletions happen after the scan, in one transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System.Collections.Generic;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z06删除附加筋标注 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;

            var selectIds = sel.GetElementIds();

            List<ElementId> deleteSel = new List<ElementId>();

            using (Transaction trans = new Transaction(doc, "trans"))
            {
                trans.Start();

                foreach (ElementId id in selectIds)
                {

                    Dimension dim = doc.GetElement(id) as Dimension;

                    if (dim==null)
                    {
                        continue;
                    }

                    else
                    {

                        // The name is compared exactly, so a type name that differs in any
                        // character, including spacing, is not matched.
                        if (dim.Name.ToString() == "WW - 集中标注Short")
                        {
                            
                            Parameter pa = dim.LookupParameter("总长度");

                            // AsDouble returns the length in feet, so the limit is converted from
                            // millimetres: 51 / 304.8 ≈ 0.1673 feet. A value exactly equal to the
                            // limit is kept.
                            double len = pa.AsDouble();

                            if (len > 51 / 304.8)
                            {
                                deleteSel.Add(id);
                            }

                            else
                            {
                                continue;
                            }
                        }

                        else
                        {
                            continue;
                        }
                    }

                  
                }

                // An empty list still lets the transaction start and commit, leaving the model
                // unchanged.
                foreach (ElementId id in deleteSel)
                {
                    doc.Delete(id);
                }


                trans.Commit();
            }








            return Result.Succeeded;
        }
    }



}
