/*
 * Creates column types named "i x jmm" for every pair of 100 mm steps from 100 to 900. The first
 * type whose family name contains "混凝土 - 正方形 - 柱" serves as the template. All matching type names
 * are shown in a message box. Inside one transaction, the template is duplicated for each missing
 * name and its "h" and "b" parameters are set, while a name that already exists only raises a
 * message.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Schema;

namespace IXRIRIO
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class W003批量创建 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {

            UIApplication uiApp = revit.Application;
            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;
            View view = uidoc.ActiveView;

            FilteredElementCollector col = new FilteredElementCollector(doc);

            var symboList = col.OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Where(m => m.FamilyName.Contains("混凝土 - 正方形 - 柱"));


            // First throws InvalidOperationException when no family name matches, before any
            // transaction has started.
            FamilySymbol symbol = symboList.First();

            string name = null;


            using Transaction trans = new Transaction(doc, "复制");

            trans.Start();


            var aa = string.Join("\n", symboList.Select(m => m.Name));
            MessageBox.Show(aa);


            // Both loops stop before 1000, giving 9 × 9 = 81 names, from "100 x 100mm" to "900 x
            // 900mm".
            for (int i = 100; i < 1000; i += 100)
            {
                for (int j = 100; j < 1000; j += 100)
                {
                    name = $"{i} x {j}mm";


                    if (!symboList.Select(m => m.Name).Contains(name))
                    {

                        var cpysymbol = symbol.Duplicate(name) as FamilySymbol;

                        // Revit stores lengths in feet, so millimetres are divided by 304.8. For
                        // example, i = 300 gives 300 / 304.8 ≈ 0.984.
                        cpysymbol.LookupParameter("h").Set((double)i / 304.8);

                        cpysymbol.LookupParameter("b").Set((double)j / 304.8);

                    }

                    else
                    {
                        MessageBox.Show("已经创建了");
                    }
                }


            }


            trans.Commit();






            return Result.Succeeded;
        }
    }



}
