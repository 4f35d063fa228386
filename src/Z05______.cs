/*
 * Selects precast slab model elements that correspond to the selected sheets. Each selected
 * sheet's "图纸名称" value, with every "详图" removed, becomes a target name. Each generic model
 * instance of family "预制板" whose "名称" equals a target is selected, the count is reported, and the
 * view is brought to the result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z05图纸选中模型 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Document doc = uidoc.Document;

            View view = uidoc.ActiveView;

            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;

            var seledIds = sel.GetElementIds();

            FilteredElementCollector col = new FilteredElementCollector(doc);

            col.OfCategory(BuiltInCategory.OST_GenericModel).OfClass(typeof(FamilyInstance));

            string stri = null;

            string picname = null;

            string panrealname = null;

            string divname = null;

            List<string> strlist = new List<string>();

            List<ElementId> shouldSelected = new List<ElementId>();



            Element ele;

            // With nothing selected the lists stay empty, and the SetElementIds call below still
            // runs, leaving the selection empty.
            if (seledIds == null || seledIds.Count == 0)
            {
                TaskDialog.Show("Revit", "你没有选择任何元素");
            }

            else
            {
                foreach (ElementId id in seledIds)
                {

                    // Only sheets are read; any other selected element is skipped.
                    ViewSheet shit = doc.GetElement(id) as ViewSheet;
                    if (shit == null)
                    {
                        continue;
                    }

                    Parameter pa = shit.LookupParameter("图纸名称");

                    string ranspic = pa.AsString();

                    // Replace removes every occurrence, so both "X详图" and "详图X" become "X".
                    string realdivpic = ranspic.Replace("详图", "");

                    TaskDialog.Show("123", realdivpic);

                    strlist.Add(realdivpic);




                }

                foreach (FamilyInstance item in col)
                {
                    if (item.Symbol.Family.Name.ToString() == "预制板")
                    {
                        Parameter inf = item.LookupParameter("名称");

                        string info = inf.AsString();

                        divname = info;

                        // An instance is added once per equal target, so if two sheets give the
                        // same stripped name, it is listed twice and the dialog count includes
                        // both.
                        foreach (string infoname in strlist)
                        {
                            if (infoname == divname)
                            {
                                shouldSelected.Add(item.Id);
                            }

                            else
                            {
                                continue;
                            }
                        }

                    }

                    else
                    {
                        continue;
                    }
                }


                TaskDialog.Show("从图纸选中板", "您已选中：" + shouldSelected.Count().ToString() + "块构件");
            }



            // This replaces the whole current selection, so the selected sheets are no longer
            // selected afterwards.
            sel.SetElementIds(shouldSelected);

            uidoc.RefreshActiveView();

            if (shouldSelected.Count > 0)
            {
                ele = doc.GetElement(shouldSelected.First());
                // Skipped for an empty list; otherwise ShowElements adjusts the view so the
                // matched elements are displayed.
                uidoc.ShowElements(shouldSelected);
            }



            return Result.Succeeded;
        }
    }



}
