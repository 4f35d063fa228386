/*
 * Narrows the current selection to family instances whose name, cut at its first '详' character,
 * equals a fixed text, and then selects only those. For each selected family instance a dialog
 * shows its full name and a second dialog shows the cut prefix. A final dialog gives the match
 * count, and the selection is replaced inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Form = System.Windows.Forms.Form;
using System.Windows.Controls;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.IFC;
using DrawingControl = Autodesk.Revit.DB.DrawingControl;
using Point = Autodesk.Revit.DB.Point;
using System.Windows;
using MessageBox = System.Windows.MessageBox;
using ComboBox = System.Windows.Controls.ComboBox;

namespace IXRIRIO
{
    [Transaction(TransactionMode.Manual)]
    public class W002选择制定构件 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument UIdoc = revit.Application.ActiveUIDocument;
            Document doc = UIdoc.Document;
            Selection selection = UIdoc.Selection;
            ICollection<ElementId> idAllObjects = selection.GetElementIds();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector
                .OfCategory(BuiltInCategory.OST_StructuralFraming)
                .OfClass(typeof(FamilyInstance));
            // The leading space is part of the compared text, so a name must start with that space
            // to match.
            String pfName = " 400 x 50";
            String tuZhiName = null;
            List<ElementId> modelelemId = new List<ElementId>();

            using (Transaction transactions1 = new Transaction(doc, "trans"))
            {
                transactions1.Start();
                foreach (ElementId idobj in idAllObjects)
                {
                    // Selected elements that are not family instances are skipped without any
                    // dialog.
                    FamilyInstance vs = doc.GetElement(idobj) as FamilyInstance;
                    if (vs == null)
                    {
                        continue;
                    }
                    tuZhiName = vs.Name.ToString();
                    // These two dialogs are modal, so a large selection means two clicks per
                    // instance.
                    TaskDialog.Show("从图纸选中板", tuZhiName);
                    // Split returns the whole name when '详' is absent, so str[0] always exists;
                    // e.g. ' 400 x 50详A' yields ' 400 x 50'.
                    String[] str = tuZhiName.Split('详');
                    String sss = str[0];
                    TaskDialog.Show("从图纸选中板", sss);
                    if (pfName == sss)
                    {
                        modelelemId.Add(vs.Id);
                    }
                    else { continue; }
                }
                TaskDialog.Show("从图纸选中板", "您已选中：" + modelelemId.Count().ToString() + "块构件");
                // SetElementIds replaces the whole selection, so unmatched elements drop out; with
                // no match the selection becomes empty.
                selection.SetElementIds(modelelemId);
                transactions1.Commit();
            }
            return Result.Succeeded;
        }
    }
}
