/*
 * Sets a direction flag on selected structural framing tags and moves some tag heads. For each
 * selected IndependentTag it reads the rotation of the tagged point-based family instance and
 * writes 0 or 1 into the tag's "方向" parameter. When the instance's type shows "桁架钢筋数" as "4", it
 * also shifts the tag head 1.5 feet toward negative Y or negative X. All tags are edited in one
 * transaction committed at the end.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System;
using System.Collections.Generic;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z04选择修改标记方向 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;

            var selectIds = sel.GetElementIds();

            FilteredElementCollector col = new FilteredElementCollector(doc);

            col.OfCategory(BuiltInCategory.OST_StructuralFramingTags).OfClass(typeof(IndependentTag));

            double bb = 0f;

            using (Transaction trans = new Transaction(doc, "trans"))
            {
                trans.Start();

                foreach (ElementId id in selectIds)
                {

                    IndependentTag ins = doc.GetElement(id) as IndependentTag;

                    if (ins ==null)
                    {
                        continue;//判断是否为构件标记
                    }

                    else
                    {
                        // Each tag has its own try, so an exception on one tag shows a dialog and
                        // the loop goes on. A "方向" value already set for that tag stays in the
                        // transaction.
                        try
                        {
                            var bong = new List<ElementId>();


                            Parameter pa = ins.LookupParameter("方向");

                            ElementId eid = ins.TaggedLocalElementId;//获取构件标记的图元构件ID

                            FamilyInstance fmins = doc.GetElement(eid) as FamilyInstance;

                            // If the tagged element is not a FamilyInstance or has no point
                            // location, the as-casts give null, a following member access throws,
                            // and the catch reports it.
                            LocationPoint lcp = fmins.Location as LocationPoint;//获取图元构件的位置点

                            // Rotation is in radians about the vertical axis. For example, π/2
                            // converts to about 90°, and 90 % 180 = 90, so the flag becomes 1 and
                            // the head moves along X.
                            double rotationValue = lcp.Rotation;

                            bb = rotationValue;

                            XYZ xy = lcp.Point;//点的坐标

                            XYZ xy1 = XYZ.Zero; XYZ xy2 = XYZ.Zero;

                            double aa = rotationValue;

                            xy1 = xy;

                            xy2 = new XYZ(xy1.X, xy1.Y, xy1.Z + 2);

                            Line show = Line.CreateBound(xy1, xy2);



                            // 57.29577952 converts radians to degrees. Modulo 180 folds opposite
                            // directions together, so within 20° of either horizontal direction
                            // (0°–20°, 160°–200°, 340°–360°) gives direction 0 and anything else
                            // gives 1. A negative rotation leaves a negative remainder, which also
                            // gives 0.
                            if (rotationValue * 57.29577952 % 180 < 20 || rotationValue * 57.29577952 % 180 > 160)
                            {

                                pa.Set(0);
                            }

                            else
                            {
                                pa.Set(1);
                            }



                            // Offsets are in feet, the internal length unit: headPos2 is 1.5 feet
                            // lower in Y and headPos3 is 1.5 feet lower in X, about 457 mm each.
                            XYZ headPos = ins.TagHeadPosition;

                            XYZ headPos2 = new XYZ(headPos.X, headPos.Y - 1.5, headPos.Z);

                            XYZ headPos3 = new XYZ(headPos.X - 1.5, headPos.Y, headPos.Z);

                            Parameter cs = fmins.Symbol.LookupParameter("桁架钢筋数");

                            // AsValueString gives the formatted display text, so this test depends
                            // on the value displaying exactly as "4".
                            if (cs.AsValueString() == "4")
                            {


                                if (rotationValue * 57.29577952 % 180 < 20 || rotationValue * 57.29577952 % 180 > 160)
                                {
                                    ins.TagHeadPosition = headPos2;
                                }
                                else
                                {
                                    ins.TagHeadPosition = headPos3;
                                }

                            }

                            else
                            {
                                continue;
                            }

                        }

                        catch (Exception ex)
                        {
                            TaskDialog.Show("aa", ex.ToString());
                        }




                    }



                }



                trans.Commit();







            }



            return Result.Succeeded;
        }
    }



}
