/*
 * Turns off the projection fill pattern of each selected element in the active view and keeps that
 * element's other graphic overrides. With nothing selected it only shows a message. Otherwise it
 * finds a solid fill pattern. For each selected id it reads the view's current overrides for that
 * element, assigns that pattern, hides it and writes the overrides back, each inside its own
 * transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Collections.Generic;
using System.Linq;
namespace IXRIRIO
{
    /// <summary>
    /// Manual transaction mode is what lets Execute open and commit its own Transaction objects
    /// below.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    internal class K04恢复填充颜色 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            //document
            UIApplication uiapp = revit.Application;
            UIDocument UIdoc = revit.Application.ActiveUIDocument;
            Document doc = UIdoc.Document;
            Selection selection = UIdoc.Selection;
            View view = UIdoc.ActiveView;
            //定义当前视图中可选择的构件
            ICollection<ElementId> idObjectss = selection.GetElementIds();

            //定义可选择的构件
            Selection sel = UIdoc.Selection;
            ICollection<ElementId> idObjects = sel.GetElementIds();

            // An empty selection ends the command after the message and still returns Succeeded,
            // so nothing changes and Revit reports no failure.
            if (idObjects.Count == 0)
            {
                TaskDialog.Show("Revit", "你没有选择任何元素");
            }
            else
            {
                //设置过滤器，实例变量FillPatternElement为Element
                //将这些元素转换为FillPatternElement对象
                FilteredElementCollector fillPatternsCollector = new FilteredElementCollector(doc);
                fillPatternsCollector.OfClass(typeof(FillPatternElement));
                // First takes whichever solid fill pattern the collector yields first and throws
                // if the document has none, so at least one solid fill pattern must exist before
                // any element is touched.
                FillPatternElement fillPatternElement =
                    fillPatternsCollector.First(
                            f => ((FillPatternElement)f).GetFillPattern().IsSolidFill)
                        as FillPatternElement;

                //遍历所有id
                foreach (ElementId id in idObjects)
                {
                    //将elementID转换为element
                    Element elem = revit.Application.ActiveUIDocument.Document.GetElement(id);
                    //创建一个事务修改颜色
                    using (Transaction transaction = new Transaction(doc, "修改颜色"))
                    {
                        // Each element gets its own transaction, so each change is a separate
                        // commit; if a later element throws, the earlier elements stay committed.
                        transaction.Start();

                        //创建overrideGraphicSettings颜色配置对象
                        OverrideGraphicSettings overrideGraphicSettings = new OverrideGraphicSettings();

                        //用当前视图的OverrideGraphicSettings配置类覆盖颜色配置
                        overrideGraphicSettings = doc.ActiveView.GetElementOverrides(id);

                        //修改
                        overrideGraphicSettings.SetProjectionFillPatternId(fillPatternElement.Id);
                        // Hiding the projection fill pattern right after assigning the solid one
                        // leaves the element with no visible projection fill in this view, while
                        // the existing overrides read above keep their other settings.
                        overrideGraphicSettings.SetProjectionFillPatternVisible(false);

                        // The overrides belong to the active view only; other views and the
                        // element itself are unchanged.
                        doc.ActiveView.SetElementOverrides(id, overrideGraphicSettings);
                        transaction.Commit();
                    }
                }
            }
            return Result.Succeeded;
        }
    }
}
