/*
 * Checks selected sheets against generic model instances of the family named 预制板 and lists the
 * sheets that fail. For every selected sheet it takes a number from the last placed drafting view
 * whose name holds '('. It also builds a key from the sheet-name parameter. It then scans every
 * instance of that family and joins two of each instance's text parameters into a key. A sheet is
 * listed when no instance key equals its key, or when its number does not equal the id of a
 * matching instance. One dialog shows the list, or a success message when the list is empty.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
namespace IXRIRIO
{
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z08图模一致检查 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            //定义当前文档
            UIDocument UIdoc = revit.Application.ActiveUIDocument;
            Document doc = UIdoc.Document;
            //选择
            Selection selection = UIdoc.Selection;
            //得到选中的所有图纸
            ICollection<ElementId> idAllObjects = selection.GetElementIds();
            //搜索模型中所有的常规模型构件
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // The collector is filtered once here and iterated again for every selected sheet.
            collector
                .OfCategory(BuiltInCategory.OST_GenericModel)
                .OfClass(typeof(FamilyInstance));
            //如果没有选择任何元素    
            if (idAllObjects == null || idAllObjects.Count == 0)
            {
                TaskDialog.Show("Revit", "你没有选择任何元素");
                // With nothing selected the command ends after the message and still reports
                // success.
                return Result.Succeeded;
            }
            else {
                String pfTypeName = null;
                String pfViewName = null;
                String modelName = null;//模型构件名称
                String modelTuMingName = null;
                String resultString = null;
                List<String> titleNameList = new List<string>();//企图找出所有图名
                // Declared outside the sheet loop, so keys gathered while scanning earlier sheets
                // stay in it for later ones.
                List<String> titleName2List = new List<string>();//存储模型图名

                //循环遍历筛选出的所有图纸
                foreach (ElementId idobj in idAllObjects)
                {
                    // Reset per sheet; it stays null when none of the sheet's drafting views has a
                    // name with '(', and the id test below then lists the sheet.
                    String tuZhiNumber = null;//图纸编号
                    // Holds element ids, as strings, of instances whose key equals this sheet's
                    // key.
                    List<string> calloutNumberList = new List<string>();//与模型匹配的详图符号列表
                    //只处理结构施工详图
                    ViewSheet vs = doc.GetElement(idobj) as ViewSheet;
                    if (vs == null)
                    {
                        continue;
                    }
                    //得到图纸上所有的视图(详图)
                    ICollection<ElementId> placedViews = vs.GetAllPlacedViews();
                    //遍历图上的详图
                    foreach (ElementId vpobj in placedViews)
                    {
                        ViewDrafting vp = doc.GetElement(vpobj) as ViewDrafting;
                        //如果不是绘图视图，跳过      
                        if (vp == null)
                        {
                            continue;
                        }
                        pfViewName = vp.Name.ToString();    //得到视图名称
                        String[] v2 = pfViewName.Split('(');
                        // The text between "(" and ")" is taken as the sheet's detail number; a
                        // view whose name holds no "(" gives none and is skipped.
                        if (v2.Length < 2)
                        {
                            continue;
                        }
                        String[] v3 = v2[1].Split(')');
                        // Each later drafting view overwrites the number, so the last qualifying
                        // view on the sheet decides it; e.g. a view named 'A(12)' gives '12'.
                        tuZhiNumber = v3[0];//得到图纸编号
                    }
                    Parameter pr = vs.LookupParameter("图纸名称");
                    // The sheet must carry this named parameter; its raw value strr is the text
                    // that the report lists.
                    String strr = pr.AsString();//图纸名称
                    //去掉图纸名称中的“详图”
                    string tuZhiName = strr.Replace("详图", "");
                    //如果有冒号
                    String[] tuZhiStr = tuZhiName.Split('：');
                    //如果没有冒号
                    if (tuZhiStr.Count() == 1)
                    {
                        // Without a full-width colon the key is the name with '详图' removed; e.g.
                        // 'XB1详图' becomes 'XB1'.
                        tuZhiName = tuZhiStr[0];
                        resultString = tuZhiName;
                    }
                    //如果有冒号
                    else {
                        pfTypeName = tuZhiStr[0];//项目名
                        modelTuMingName = tuZhiStr[1];//拆分图名
                        // With a colon, the first two parts are joined without it and any text
                        // after a second colon is dropped; e.g. 'XB1：A详图' becomes 'XB1A'.
                        resultString = pfTypeName + modelTuMingName;
                    }
                    //搜索制定族
                    foreach (FamilyInstance elem in collector)
                    {
                        //如果族属于预制板
                        if (elem.Symbol.Family.Name.ToString() == "预制板")
                        {
                            // Every instance of this family must carry both named parameters,
                            // because AsString is called on each result.
                            Parameter typeMark = elem.LookupParameter("编号");
                            Parameter fuTypeMark = elem.LookupParameter("附件类型");
                            String modelFuTypeMark = fuTypeMark.AsString();
                            String modelTypeMark = typeMark.AsString();//构件编号
                            // The instance key is the two strings joined in order; e.g. 'XB1' and
                            // 'A' give 'XB1A', which matches the sheet key traced above.
                            pfTypeName = modelTypeMark + modelFuTypeMark;
                            titleName2List.Add(pfTypeName);
                            //如果构件名称与图纸名称完全一样，就把此编号提取出来
                            if (pfTypeName == resultString)
                            {
                                // The element id is stored as text, and the next test compares
                                // that text with the number taken from the view name.
                                modelName = elem.Id.ToString();
                                calloutNumberList.Add(modelName);
                            }
                            else { continue; }
                        }
                        else { continue; }
                    }
                    //筛选与模型编号不匹配的图号
                    if (!titleName2List.Exists(o => o == resultString))
                    {
                        // First failure: no instance key gathered so far equals this sheet's key.
                        titleNameList.Add(strr);
                    }
                    //筛选与模型大样详图符号不匹配的图号
                    if (!calloutNumberList.Exists(o => o == tuZhiNumber))
                    {
                        //去除已经不合格的构件！非常重要
                        if (!titleNameList.Exists(o => o == strr))
                        {
                            // The duplicate check stops a sheet already added by the key test from
                            // being listed twice.
                            titleNameList.Add(strr);
                        }
                        else { continue; }
                    }
                    else { continue; }
                }
                //为list每一行构建字符串
                String stringIntegrate = "请仔细检查以下图纸：";
                // Comparing the count's text with "0" works as a non-empty test.
                if (titleNameList.Count.ToString() != "0")
                {
                    for (int i = 0; i < titleNameList.Count(); i++)
                    {
                        String stringi = titleNameList[i];
                        // Each sheet name goes on its own line after the heading, joined with
                        // "\n\r".
                        stringIntegrate = stringIntegrate + "\n\r" + stringi;
                    }
                    TaskDialog.Show("错误提示", stringIntegrate);
                }
                else { TaskDialog.Show("提示", "恭喜你！选择的图纸与模型完全匹配"); }
            }
            return Result.Succeeded;
        }
    }
}
