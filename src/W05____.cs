/*
 * For each selected floor, computes a value from its type's default thickness parameter and its
 * area parameter, then writes it with two decimals into the floor's mark parameter. All floors are
 * handled in one transaction. Selected elements that are not floors are skipped.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace IXRIRIO
{
    [Transaction(TransactionMode.Manual)]
    public class W05楼板标注 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            //定义当前文档
            UIDocument UIdoc = revit.Application.ActiveUIDocument;
            Document doc = UIdoc.Document;

            //选择
            Selection selection = UIdoc.Selection;

            //得到选中的所有元素
            ICollection<ElementId> idAllObjects = selection.GetElementIds();

            Transaction trans = new Transaction(doc, "事务名称");
            double nnn = 0;
            trans.Start();
            //循环遍历筛选出的所有构件        
            foreach (ElementId idobj in idAllObjects)
            {
                Floor bb = doc.GetElement(idobj) as Floor;
                if (bb == null)
                {
                    continue;
                }
                // Both parameters are looked up by their displayed names, so the floor type and
                // the floor must carry parameters with exactly these names.
                Parameter Thick = bb.FloorType.LookupParameter("默认的厚度");//板厚
                nnn = Thick.AsDouble();
                Parameter rr = bb.LookupParameter("面积");
                double modearea = rr.AsDouble();//构件面积 

                // Revit stores area in square feet and length in feet: area*304.8²/1000000 gives
                // square metres and thickness*304.8/1000 gives metres, and their product is then
                // multiplied by 2.5; e.g. 10 m² and 0.2 m give 2 m³ and 5.00.
                double fff = modearea * 304.8 * 304.8 / 1000000 * nnn * 304.8 / 1000 * 2.5;
                // The value is written as text, so the mark holds e.g. "5.00" rather than a
                // number.
                bool name = bb.LookupParameter("标记").Set(fff.ToString("F2"));
            }
            trans.Commit();
            return Result.Succeeded;
        }
    }
}
