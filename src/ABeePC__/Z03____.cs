using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

namespace IXRIRIO.ABeePC助手
{
    /// <summary>
    /// Manual mode lets the command open its own transaction, which every parameter Set and tag
    /// move below needs.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class Z03标记方向 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            // 过滤器获得标记
            FilteredElementCollector tags = new FilteredElementCollector(doc);
            tags.OfCategory(BuiltInCategory.OST_StructuralFramingTags).OfClass(typeof(IndependentTag));

            double angle = 0.0;
            try
            {
                List<ElementId> ids = new List<ElementId>();
                using (Transaction tran = new Transaction(doc, "移动标记"))
                {
                    tran.Start();
                    foreach (IndependentTag tag in tags)
                    {
                        // A tag whose family has no parameter named 方向 is skipped.
                        Parameter tagparam = tag.LookupParameter("方向");
                        if (tagparam == null)
                        {
                            continue;
                        }
                        //获得标记引用梁
                        ElementId refId = tag.TaggedLocalElementId;
                        // Works only for point-based framing; a tag on a beam placed by a curve
                        // has no LocationPoint and is skipped.
                        FamilyInstance bengber = doc.GetElement(refId) as FamilyInstance;
                        //梁信息
                        LocationPoint lp = bengber.Location as LocationPoint;
                        if (lp == null)
                        {
                            continue;
                        }
                        double rotation = lp.Rotation;
                        angle = rotation;
                        XYZ p = lp.Point;
                        // 梁两角度
                        XYZ sp = XYZ.Zero;
                        XYZ ep = XYZ.Zero;
                        double beta = rotation;
                        sp = p;
                        ep = new XYZ(sp.X, sp.Y, sp.Z + 2);
                        Line ln = Line.CreateBound(sp, ep);
                        //標記方向
                        // Within 20° of either horizontal direction counts as horizontal.
                        if (rotation * 57.29577952 % 180 < 20 || rotation * 57.29577952 % 180 > 160)
                        {
                            tagparam.Set(0);
                        }
                        else
                        {
                            tagparam.Set(1);
                        }
                        //移动标记位置
                        XYZ tp = tag.TagHeadPosition;
                        // Horizontal beams move their tag 1.5 feet (internal units) down in Y,
                        // others 1.5 feet left in X.
                        XYZ p1 = new XYZ(tp.X, tp.Y - 1.5, tp.Z);
                        XYZ p2 = new XYZ(tp.X - 1.5, tp.Y, tp.Z);

                        //根据桁架钢筋数移动标记
                        Parameter p3 = bengber.Symbol.LookupParameter("桁架钢筋数");
                        // Both counts 4 and 2 take the same moves; any other count, an empty
                        // value or a type without the count leaves the tag where it is, though its
                        // flag is already set.
                        if (p3 == null)
                        {
                            continue;
                        }
                        if (p3.AsValueString() == "4")
                        {
                            if (rotation * 57.29577952 % 180 < 20 || rotation * 57.29577952 % 180 > 160)
                            {
                                tag.TagHeadPosition = p1;
                            }
                            else
                            {
                                tag.TagHeadPosition = p2;
                            }
                        }
                        else if (p3.AsValueString() == "2")
                        {
                            if (rotation * 57.29577952 % 180 < 20 || rotation * 57.29577952 % 180 > 160)
                            {
                                tag.TagHeadPosition = p1;
                            }
                            else
                            {
                                tag.TagHeadPosition = p2;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    tran.Commit();
                }


            }
            catch (Exception ex)
            {
                // Any failure skips the commit, so disposing the transaction rolls back all
                // changes, and the command reports the failure.
                TaskDialog.Show("aa", ex.ToString());
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
