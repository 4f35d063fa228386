/*
 * Renames sheets by replacing a single occurrence of a search string in their "图纸名称" parameter.
 * The form Z09修改图纸名称窗体 supplies the search text (inputStr) and its replacement (huanStr). Every
 * sheet in the document is then checked inside one transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IXRIRIO.Mian;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z09修改图纸名称 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uidoc = revit.Application.ActiveUIDocument;

            Document doc = uidoc.Document;

            string strLast = null;
            string changed = null;
            string[] strspilt = null;

            Autodesk.Revit.UI.Selection.Selection sel = uidoc.Selection;

            var selectIds = sel.GetElementIds();

            FilteredElementCollector col = new FilteredElementCollector(doc);

            col.OfCategory(BuiltInCategory.OST_Sheets).OfClass(typeof(ViewSheet));


            Z09修改图纸名称窗体 editPaper = new Z09修改图纸名称窗体();

            if (editPaper.ShowDialog() == DialogResult.OK)
            {
                strLast = editPaper.inputStr;

                changed = editPaper.huanStr;
            }

            List<ElementId> listxiugai = new List<ElementId>();

            using (Transaction trans = new Transaction(doc, "修改图纸名称"))
            {
                trans.Start();

                foreach (ViewSheet m in col)
                {
                    Parameter pa = m.LookupParameter("图纸名称");

                    string stri = pa.AsString();

                    // If the dialog was not confirmed, strLast is null and every sheet is skipped;
                    // the transaction still commits with no changes.
                    if (strLast == null)
                    {
                        continue;
                    }

                    else
                    {
                        // Regex.Escape makes the search text literal, and IgnoreCase lets it match
                        // in any case. For "A-PLAN-01" with search "plan" and replacement "SECT",
                        // the parts are "A-" and "-01", giving "A-SECT-01".
                        strspilt = Regex.Split(stri, Regex.Escape(strLast), RegexOptions.IgnoreCase);


                        // Two parts means exactly one occurrence. No occurrence gives one part and
                        // several give three or more, and those names are left unchanged.
                        if (strspilt.Count()==2)
                        {
                            string st1 = strspilt[0];

                            string st2 = strspilt[1];

                            string newname = st1 + changed + st2;

                            pa.Set(newname);
                        }

                        else
                        {
                            continue;
                        }

                       


                    }



                }



                trans.Commit();

            }


                 return Result.Succeeded;
        }
    }
}
