/*
 * Computes reinforcement per cubic metre for precast slabs from schedule tables drawn as detail
 * groups. In each group, the text notes of one named type are read: the first holds the title and
 * the last holds the total. A bottom-slab table records its slab name and steel total. Each truss
 * table records its own total and then triggers a full recalculation. That recalculation joins
 * both totals with slab volumes from "预制板" family instances and with per-name counts from
 * G01BeePCTool.GetBanShu. It shows a summary dialog and appends a comma-separated table beside the
 * project file. Any exception ends the command as Failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.IO;


namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z10钢筋量统计 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = revit.Application.ActiveUIDocument;
            Autodesk.Revit.DB.Document Database = uiDoc.Document;
            Selection pickobjects = uiDoc.Selection;
            ICollection<ElementId> selectedIds = pickobjects.GetElementIds();
            // These generic-model instances are enumerated only inside the truss-table branch,
            // where the family name narrows them to precast slabs.
            FilteredElementCollector lFamilyInstances = new FilteredElementCollector(Database);
            lFamilyInstances.OfCategory(BuiltInCategory.OST_GenericModel)
                .OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));

            // Group order decides which bottom-slab tables are already known when each truss table
            // triggers a recalculation.
            FilteredElementCollector TagQuery = new FilteredElementCollector(Database);
            TagQuery.OfCategory(BuiltInCategory.OST_IOSDetailGroups).OfClass(typeof(Group));


            // Both dictionaries map a slab name to its steel total as unparsed text. 底板id keeps
            // the bottom-slab names in the order they are first met.
            Dictionary<string, string> 各底板名称和钢量 = new Dictionary<string, string>();
            Dictionary<string, string> 各桁架板名称和钢量 = new Dictionary<string, string>();
            List<string> 底板id = new List<string>();
            IList<ElementId> memberIds = new List<ElementId>();
            TaskDialog.Show("123", memberIds.Count().ToString());
            try
            {
                foreach (Element e in TagQuery)
                {
                    Group group = (Group)e;
                    memberIds = group.GetMemberIds();
                    List<ElementId> texIDs = new List<ElementId>();
                    foreach (ElementId ids in memberIds)
                    {
                        Element ele1 = Database.GetElement(ids);
                        // Only members named exactly as this text type are kept, in GetMemberIds
                        // order. That order decides which note is read as the title and which as
                        // the total.
                        if (ele1.Name == "剖面字符_仿宋_3.0")
                        {
                            texIDs.Add(ids);
                        }
                    }
                    // A group without such a text is no table and is skipped.
                    if (texIDs.Count == 0)
                    {
                        continue;
                    }
                    ElementId itemId = texIDs.First();

                    TextNote textNote = Database.GetElement(itemId) as TextNote;
                    string text = textNote.Text.ToString();
                    // A bottom-slab table is recognised by the ending of its title, including the
                    // trailing \r that the note text carries.
                    if (text.EndsWith("底板配筋表\r"))
                    {
                        ElementId itemId1 = texIDs.Last();
                        TextNote textNote1 = Database.GetElement(itemId1) as TextNote;
                        string text1 = textNote1.Text;

                        string yuan = null;
                        // The total has the form "合计:value" with an ASCII colon, and the part
                        // after the colon is kept. A total without that colon splits into one
                        // element, so sl[1] throws and the command ends as Failed.
                        if (text1.StartsWith("合计"))
                        {
                            string[] sl = text1.Split(':');
                            yuan = sl[1];
                            TaskDialog.Show("123", yuan);
                        }
                        else
                        {
                            continue;
                        }
                        // The slab name is the text before the first '底', so a title "DB1底板配筋表\r"
                        // gives "DB1". Add throws if the same name appears in a second table.
                        string[] array = text.Split('底');
                        string qian = array[0];
                        各底板名称和钢量.Add(qian, yuan);
                        if (!底板id.Exists(o => o == (qian)))
                        {
                            底板id.Add(qian);
                        }

                    }
                    if (text.EndsWith("桁架钢筋表\r"))
                    {

                        ElementId itemId2 = texIDs.Last();
                        TextNote textNote2 = Database.GetElement(itemId2) as TextNote;
                        // The name is cut before the first '桁'. It must equal a bottom-slab name
                        // for the pair to be counted.
                        string[] array = text.Split('桁');
                        string qian = array[0];
                        string text2 = ((TextNote)textNote2).Text.ToString();

                        if (text2.StartsWith("合计"))
                        {
                            string[] sl = text2.Split(':');
                            string hang = sl[1];
                            各桁架板名称和钢量.Add(qian, hang);
                        }
                        else
                        {
                            各桁架板名称和钢量.Add(qian, text2);
                        }

                        Dictionary<string, double> 名称和容积 = new Dictionary<string, double>();
                        foreach (Autodesk.Revit.DB.FamilyInstance lFamilyInstance in lFamilyInstances)
                        {
                            if (lFamilyInstance.Symbol.Family.Name.ToString() == "预制板")
                            {
                                Parameter sb = lFamilyInstance.LookupParameter("编号");
                                Parameter sc = lFamilyInstance.LookupParameter("附件类型");//族属性
                                Parameter sd = lFamilyInstance.Symbol.LookupParameter("实际板跨");
                                Parameter se = lFamilyInstance.Symbol.LookupParameter("实际板宽");
                                Parameter sf = lFamilyInstance.Symbol.LookupParameter("预制板厚");
                                string sk = null;
                                string sdd = sc.AsString();
                                string sde = sb.AsString();
                                // The key is "编号" alone when "附件类型" is empty or unfilled, otherwise
                                // "编号：附件类型". It must match the name taken from the table title.
                                if (string.IsNullOrEmpty(sdd))
                                {
                                    sk = sde;
                                }
                                else
                                {
                                    sk = sde + "：" + sdd;
                                }


                                double sg = sd.AsDouble();
                                double sh = se.AsDouble();
                                double si = sf.AsDouble();
                                // Type parameters are in feet. Width and span become mm, and their
                                // product divided by 1,000,000 gives m². Thickness becomes mm and
                                // then, divided by 1000, m. Example: 1200 × 3000 × 60 mm gives 3.6
                                // m² × 0.06 m = 0.216 m³.
                                double sj = ((sh * 304.8) * (sg * 304.8) / 1000000) * ((si / 1000) * 304.8);
                                // Instances with the same key overwrite one another, so the last
                                // one enumerated sets the volume.
                                名称和容积[sk] = sj;
                            }
                        }
                        Dictionary<string, int> GetNames = G01BeePCTool.GetBanShu(Database);
                        List<string> GetSg = new List<string>();
                        double tiji = 0;
                        double gangjin = 0;
                        double gangjina = 0;
                        foreach (string str in 底板id)
                        {
                            // A bottom slab whose truss table is not read yet waits for a later
                            // truss table.
                            if (!各桁架板名称和钢量.ContainsKey(str))
                            {
                                continue;
                            }
                            // Every bottom-slab name must have a volume and a count. A missing key
                            // throws and the command returns Failed.
                            double rongji = 名称和容积[str];
                            TaskDialog.Show("Revit", str);
                            double gj = Convert.ToDouble(各底板名称和钢量[str]);
                            double hj = Convert.ToDouble(各桁架板名称和钢量[str]);
                            // hingh is steel per cubic metre for one slab type. For example, gj 10
                            // kg plus hj 5 kg over 0.216 m³ gives 69.444.
                            double hingh = (gj + hj) / rongji;
                            int geshu = GetNames[str];
                            // Totals are weighted by the slab count, so the overall figure is
                            // total steel over total volume, not the mean of the per-type figures.
                            // gangjina is rewritten on each pass, and its final value is the
                            // overall ratio.
                            tiji = tiji + geshu * rongji;
                            gangjin = gangjin + geshu * (gj + hj);
                            gangjina = (gangjin / tiji);
                            string GG = str + "," + (gj + hj).ToString("F3") + "," +
                                rongji.ToString("F3") + "," + hingh.ToString("F3") + "," + geshu.ToString();
                            GetSg.Add(GG);
                        }
                        // Lines are separated by \r and fields by commas. The header lists the
                        // five fields in the order each GG line builds them.
                        string sdf = "总体积：" + tiji.ToString("F3") + "m³\r总钢筋量：" +
                            gangjin.ToString("F3") + "kg\r整体含钢量：" + gangjina.ToString("F3") +
                            "kg/m³\r\n\r各叠合板型号含钢量如下：\r板编号,板钢筋量,板体积,板含钢量,板数量";
                        // GetSg stays empty when no bottom-slab name has both totals yet. In that
                        // case nothing is written and the failure dialog is shown.
                        if (GetSg.Count().ToString() != "0")
                        {
                            for (int i = 0; i < GetSg.Count; i++)
                            {
                                string ddd = GetSg[i];
                                sdf = sdf + "\r";
                                sdf = sdf + ddd;
                            }
                            TaskDialog.Show("函钢量计算结果", "\r本项目含钢量统计如下：\r\n\r总体积：" + tiji.ToString("F3") + "m³\r总钢筋量：" +
                                gangjin.ToString("F3") + "kg\r整体含钢量：" + gangjina.ToString("F3") + "kg/m³\n\r\n\r提示！\n\r详细的含钢量请查看项目路径下生成的表格。");
                            #region
                            string PathName = Database.PathName;
                            // The file is placed beside the project, so "Tower.rvt" becomes
                            // "Tower-含钢量统计表.xls". FileMode.Append keeps earlier content, and every
                            // truss table met adds its own block.
                            string sddf = PathName.Replace(".rvt", "-");
                            string filefullname = sddf + "含钢量统计表.xls";
                            FileStream aFileStream = new FileStream(filefullname, FileMode.Append, FileAccess.Write);
                            string s1 = sdf;
                            StreamWriter sw = new StreamWriter(aFileStream);
                            sw.Write(s1);
                            sw.Flush();
                            sw.Close();
                            #endregion
                        }
                        else
                        {
                            TaskDialog.Show("提示", "没有计算成功");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised inside the loop ends up here, such as a missing key, a
                // failed parse or an index past the split parts. Its text is passed back through
                // message.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
