using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace IXRIRIO
{
    /// <summary>
    /// For each selected framing instance, swaps the type to one named with the text before the
    /// first 'C' plus "C30", duplicating the type only when no instance already uses that name.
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

            col.OfCategory(BuiltInCategory.OST_StructuralFraming).OfClass(typeof(FamilyInstance));

            
            // Every selected id must be a FamilyInstance; any other element makes instance null
            // and throws.
            var selectIds = sel.GetElementIds();

            var symbolNameList = new List<string>();

            var symbolList = new List<FamilySymbol>();


            // The name list is built only from types that placed framing instances use, so a type
            // that exists but is unplaced is not found and Duplicate is asked for an existing
            // name.
            foreach (Element fm in col)
            {
                var fi = fm as FamilyInstance;

                var symbol = fi.Symbol;
                var name = symbol.Name.ToString();

                symbolNameList.Add(name);

                symbolList.Add(symbol);
            }



            Transaction trans = new Transaction(doc, "复制");

            trans.Start();

            foreach (ElementId id in selectIds)
            {
                var instance = doc.GetElement(id) as FamilyInstance;

                var symbol = instance.Symbol;

                var name = instance.Symbol.Name.ToString();


                // Only the part before the first 'C' is kept. For example, "KL1-C35" becomes
                // "KL1-" and then "KL1-C30". A name without 'C' keeps its whole text.
                var split = name.Split('C');

                string pre = split[0];

                string sufix = "C" + "30";

                string newm = pre + sufix;


                if (!symbolNameList.Exists(o => o==newm))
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
                        if (type.Name.ToString() == newm)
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
