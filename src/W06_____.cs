/*
 * For each selected floor, measures the extent of its solid geometry along the model X and Y axes,
 * using the start point of every edge. It then divides the longer extent by the shorter and writes
 * the result into the floor's "注释" parameter. A floor whose ratio is under 1.2 and whose shorter
 * side exceeds 2500 mm gets the labelled text ending in "需加桁架"; any other floor gets the bare
 * ratio. Elements that are not floors are skipped, and each floor is written in its own
 * transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Runtime;
namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class W06楼板长宽比 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = revit.Application.ActiveUIDocument;
            Autodesk.Revit.DB.Document Database = uiDoc.Document;
            Selection pickobjects = uiDoc.Selection;
            ICollection<ElementId> selectedIds = pickobjects.GetElementIds();
            foreach (ElementId id in selectedIds)//循环已选图元id
            {
                Autodesk.Revit.DB.Floor theFloor = Database.GetElement(id) as Autodesk.Revit.DB.Floor;//获取楼板
                if (theFloor == null)
                {
                    continue;
                }
                // Geometry is read at Fine detail level, and only Solid objects in the result
                // contribute edges.
                Autodesk.Revit.DB.Options op = new Autodesk.Revit.DB.Options();
                op.ComputeReferences = true;
                op.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                GeometryElement ge = theFloor.get_Geometry(op);
                // Values are in Revit internal units (feet). Each edge adds one point, so a corner
                // shared by several edges appears more than once, which leaves the max and min
                // unchanged.
                List<double> xList = new List<double>();
                List<double> yList = new List<double>();
                foreach (GeometryObject obj in ge)
                {
                    if (obj is Solid)
                    {
                        Solid solid = obj as Solid;  //将几何图形对象强制为solid类型
                        EdgeArray edgeArry = solid.Edges; //solid图型中的边
                        foreach (Edge edge in edgeArry)
                        {
                            Curve curve = edge.AsCurve();  //边的曲线
                            // The start point is read from the curve itself, so an arc edge counts
                            // as a straight one does.
                            Autodesk.Revit.DB.Line line = curve as Autodesk.Revit.DB.Line;
                            XYZ p1 = curve.GetEndPoint(0); //边的起点
                            xList.Add(p1.X);
                            yList.Add(p1.Y);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                // The extents follow the model axes, so a floor rotated in plan is measured by its
                // axis-aligned box. Example: 3000 mm along X and 3300 mm along Y give xie 9.84 ft
                // and kuan 10.83 ft.
                double xie = xList.Max() - xList.Min();
                double kuan = yList.Max() - yList.Min();
                string s = "";
                // The longer extent is always the numerator, so the ratio is at least 1. In the
                // example kuan > xie, the ratio is 1.10, and xie exceeds 2500/304.8 ≈ 8.20 ft, so
                // s becomes the labelled text with "1.10".
                if (kuan > xie)
                {
                    double ratio = kuan / xie;
                    if (ratio < 1.2 && xie > 2500 / 304.8)
                    {
                        s = "长宽比：" + ratio.ToString("F2") + " 需加桁架";
                    }
                    else
                    {
                        s = ratio.ToString("F2");
                    }
                }
                else
                {
                    double ratio = xie / kuan;
                    if (ratio < 1.2 && kuan > 2500 / 304.8)
                    {
                        s = "长宽比：" + ratio.ToString("F2") + " 需加桁架";
                    }
                    else
                    {
                        s = ratio.ToString("F2");
                    }
                }
                using Transaction act = new Transaction(Database,"事务名称");
                act.Start();
                foreach (ElementId ids in selectedIds)
                {
                    bool set = theFloor.LookupParameter("注释").Set(s.ToString());//为注释参数赋值
                }
                act.Commit();  //保存修改后数据
            }
            return Result.Succeeded;
        }

    }
}
