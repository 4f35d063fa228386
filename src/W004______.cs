using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace IXRIRIO
{
    /// <summary>
    /// For each selected framing instance, swaps the type to one named with the text before the
    /// first 'C' plus "C30", duplicating the type only when its family has no type of that name.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class W004批量复制替换 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiApp = revit.Application;
            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;
            View view = uidoc.ActiveView;

            FilteredElementCollector col = new FilteredElementCollector(doc);

            col.OfCategory(BuiltInCategory.OST_StructuralFraming).OfClass(typeof(FamilySymbol));

            
            // Selected elements that are not family instances are skipped.
            var selectIds = sel.GetElementIds();

            var symbolNameList = new List<string>();

            var symbolList = new List<FamilySymbol>();


            // The lists hold every framing type, placed or not.
            foreach (Element fm in col)
            {
                var symbol = fm as FamilySymbol;
                var name = symbol.Name.ToString();

                symbolNameList.Add(name);

                symbolList.Add(symbol);
            }



            using Transaction trans = new Transaction(doc, "复制");

            trans.Start();

            foreach (ElementId id in selectIds)
            {
                var instance = doc.GetElement(id) as FamilyInstance;
                if (instance == null)
                {
                    continue;
                }

                var symbol = instance.Symbol;

                var name = instance.Symbol.Name.ToString();


                // Only the part before the first 'C' is kept. For example, "KL1-C35" becomes
                // "KL1-" and then "KL1-C30". A name without 'C' keeps its whole text.
                var split = name.Split('C');

                string pre = split[0];

                string sufix = "C" + "30";

                string newm = pre + sufix;


                // Only a type of the instance's own family is reused.
                if (!symbolList.Exists(o => o.Name == newm && o.FamilyName == symbol.FamilyName))
                {
                    var copysymbol = symbol.Duplicate(newm) as FamilySymbol;
                    // The new type is added to both lists, so a later selected beam with the same
                    // target reuses it instead of duplicating it again.
                    symbolList.Add(copysymbol);
                    symbolNameList.Add(newm);
                    instance.Symbol = copysymbol;
                    
                }

                else
                {
                    // If several types share the name, the last match in the list wins.
                    foreach (FamilySymbol type in symbolList)
                    {
                        if (type.Name.ToString() == newm && type.FamilyName == symbol.FamilyName)
                        {
                            instance.Symbol = type;

                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                    
                
            }

            trans.Commit();

            return Result.Succeeded;

        }



    }
}
