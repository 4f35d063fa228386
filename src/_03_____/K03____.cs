/*
 * Renames the selected sheets by their position in an order derived from their sheet numbers,
 * using a prefix typed into a dialog. Execute reads each selected sheet's number, and GetBianHao
 * turns all of them into a sorted list of keys made of number, letter and two-digit figure. Bian
 * builds the same key for one sheet, so that sheet's 1-based index in that list can be found.
 * Inside one transaction, each sheet name is first set to a DAS marker plus that index, and the
 * marker is then replaced with the prefix. BubbleSort supplies the ascending integer sort that
 * GetBianHao uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using View = Autodesk.Revit.DB.View;

//图纸编号排序子程序功能：图纸编号必须是：DSTU-001：平面坐标一
//“DSTU”字母之后“-”之前，存在按顺序编号001，002，003……，对相同的，添加字母，
//如果没有找到顺序，就按当前顺序默认。
namespace IXRIRIO._03开发过程版
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class K03图纸排序 : IExternalCommand
    {
        /// <summary>
        /// Cancelling the dialog ends the command before any sheet is read; with nothing selected
        /// the loops do nothing and the command still returns Succeeded.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            UIDocument uidoc = revit.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            Selection sel = uidoc.Selection;
            View CurrentView = uidoc.ActiveView;



            // Only the current selection is processed, and it is read before the dialog opens.
            ICollection<ElementId> collectIds = sel.GetElementIds();
            

            try
            {
                //去图框编号号躲着填充
                string nameNumber = null;
                K03图纸排序窗口 frm = new K03图纸排序窗口();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    nameNumber = frm.inputStr;
                }
                else
                {
                    return Result.Cancelled;
                }


                List<string> nameList = new List<string>();
                foreach (ElementId els in collectIds)
                {
                    // A selected element that is not a sheet makes this null and the catch below
                    // ends the command as Failed without committing.
                    ViewSheet AS = doc.GetElement(els) as ViewSheet;
                    Parameter viewName = AS.get_Parameter(BuiltInParameter.SHEET_NUMBER);


                    //编号处理
                    string numbss = viewName.AsString();
                    nameList.Add(numbss);

                }

                // Keys are built from all selected sheets at once, so each index reflects a
                // sheet's place within the whole selection; for example DSTU-002, DSTU-001：图2 and
                // DSTU-001：图1 give 1A01, 1A02, 2A00.
                List<string> BviewStr = GetBianHao(nameList);
                List<ElementId> renamed = new List<ElementId>();

                using Transaction tran = new Transaction(doc, "***");
                tran.Start();

                foreach (ElementId els in collectIds)
                {
                    ViewSheet AS = doc.GetElement(els) as ViewSheet;
                    Parameter viewName = AS.get_Parameter(BuiltInParameter.SHEET_NUMBER);

                    string numbss = viewName.AsString();
                    // Bian has to build keys exactly as GetBianHao does; a sheet whose key is not
                    // in the list keeps its name and is not added to renamed.
                    string NameN = Bian(numbss);

                    List<string> eleNumberList = new List<string>();

                    foreach (string st in BviewStr)
                    {
                        if (st == NameN)
                        {

                            // IndexOf returns the first match, so in the example above DSTU-002
                            // has key 2A00, index 3 and the temporary name DAS3. Two sheets with
                            // equal keys both get the index of the first one.
                            int indx = BviewStr.IndexOf(st) + 1;
                            // DAS is a temporary marker, swapped for the user prefix in the next
                            // loop, which reads only the sheets renamed here.
                            string rvtXX = "DAS" + indx.ToString();
                            Parameter pm = AS.get_Parameter(BuiltInParameter.SHEET_NAME);
                            pm.Set(rvtXX);
                            renamed.Add(els);

                        }
                        else
                        {
                            continue;
                        }

                    }

                }

                foreach (ElementId els in renamed)
                {
                    ViewSheet AS = doc.GetElement(els) as ViewSheet;
                    Parameter viewName = AS.get_Parameter(BuiltInParameter.SHEET_NAME);

                    string numbss = viewName.AsString();
                    // Every DAS in the name is swapped, so DAS3 with a typed prefix of P- becomes
                    // P-3.
                    string NameN = numbss.Replace("DAS", nameNumber);
                    viewName.Set(NameN);
                }

                // Both renaming passes are committed together, so the temporary DAS names are not
                // left behind when the command succeeds.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The open transaction is rolled back as it is disposed, and nothing is renamed.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }
        /// <summary> 
        /// 对IList<Int> 按升序排序——冒泡排序 
        /// </summary> 
        /// <param name="list">IList<Int> </param> 
        /// <returns>IList<Int> </returns> 
        public static IList<int> BubbleSort(IList<int> list)
        {
            try
            {
                // Sorts in place and returns the same list instance, which is why callers can cast
                // the result back to List<int>; an empty or one-item list skips the loops, since
                // count is then -1 or 0.
                int count = list.Count - 1;
                for (int i = 0; i < count; i++)
                {
                    // Each pass moves the smallest remaining value from the end down to position
                    // i.
                    for (int j = count; j > i; j--)
                    {
                        if (list[j - 1].CompareTo(list[j]) > 0)
                        {
                            // Swaps without a temporary: the sum uses both old values, list[j]
                            // then takes the old list[j-1], and subtracting that leaves the old
                            // list[j]; for example, 5 then 2 gives 7 - 5 = 2 at j-1 and 5 at j.
                            list[j - 1] = list[j] + list[j - 1] - (list[j] = list[j - 1]); //三值交换 
                        }
                    }
                }
                return list;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Returns sorted keys of number, letter and figure, for example DSTU-001 and DSTU-001B：图2
        /// give 1A00 and 1B02.
        /// </summary>
        public static List<string> GetBianHao(List<string> name)
        {
            //获得图框编号数字，进行排序
            List<int> numOnly = new List<int>();
            // First pass: collects each distinct sheet number, with or without a figure part after
            // the full-width colon.
            foreach (string nam in name)
            {
                string[] names = nam.Split('：');


                if (names.Count() > 1)
                {
                    // All digits before the colon are joined, so DSTU-001 gives 1; a part with no
                    // digit leaves an empty string, and Convert.ToInt32 throws on it.
                    string num1 = System.Text.RegularExpressions.Regex.Replace(names[0], "[^0-9]+", "");
                    int numOnlyin = Convert.ToInt32(num1);

                    if (!numOnly.Exists(o => o == numOnlyin))
                        numOnly.Add(numOnlyin);
                    else
                    { continue; }
                }
                else
                {
                    string num1 = System.Text.RegularExpressions.Regex.Replace(names[0], "[^0-9]+", "");
                    int numOnlyin = Convert.ToInt32(num1);


                    if (!numOnly.Exists(o => o == numOnlyin))
                        numOnly.Add(numOnlyin);
                    else
                    { continue; }
                }

            }


            IList<int> numOnly2 = BubbleSort(numOnly);
            List<int> numOnly3 = numOnly2 as List<int>;

            //存储编号(按顺序的编号，相同的添加ABCD)
            List<string> aaa = new List<string>();
            // Second pass: for each number in ascending order, gathers the capital letters after
            // the hyphen of every matching sheet, then keeps each number-letter pair once, so
            // DSTU-001 and DSTU-001B give 1A and 1B.
            foreach (int ii in numOnly3)
            {
                string ii_tostring = ii.ToString();

                //存储(连号编辑为重复的添加ABCD)
                List<string> haobeishu = new List<string>();
                foreach (string ss in name)
                {
                    string[] ssss = ss.Split('：');
                    //定义数字提取变量
                    string ssssss = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(ssss[0], "[^0-9]+", "")).ToString();
                    if (ii_tostring == ssssss)
                    {
                        //提取字母部分
                        string[] b = ssss[0].Split('-');
                        // A sheet number without a hyphen has no b[1] and throws here, which
                        // Execute reports as Failed.
                        string sssss = System.Text.RegularExpressions.Regex.Replace(b[1], "[^A-Z]+", "");
                        // No letter counts as A, so DSTU-001 and DSTU-001A fall under the same
                        // pair 1A.
                        if (sssss == "")
                        {
                            string cc = "A";
                            haobeishu.Add(cc);

                        }
                        else
                        { haobeishu.Add(sssss); }



                    }
                    else
                    {
                        continue;
                    }


                }
                //排序：解决 对相同的DSTU-001A  DSTU-001，分别添加字母A  B问题

                haobeishu.Sort();

                foreach (string s in haobeishu)
                {
                    //去掉重复的编号(DSTU-001A  DSTU-001A  值只要一个)
                    if (aaa.Exists(o => o == (ii_tostring + s)))
                    {
                        continue;
                    }
                    else
                    {
                        aaa.Add(ii_tostring + s);
                    }


                }
            }





            // Third pass: for each number-letter pair, collects the figure numbers of its sheets,
            // sorts them and appends each one, giving one key per matching sheet; sheets with
            // equal number, letter and figure give repeated keys.
            List<string> aa3 = new List<string>();
            foreach (string aa in aaa)
            {
                //去掉DSTU-001A Dstu-001Aa
                string aa2 = aa.Replace("A", "");

                //添加存储值
                List<int> only0102Add = new List<int>();
                foreach (string name2 in name)
                {
                    string[] name3Split = name2.Split('：');
                    string[] name4Split = name3Split[0].Split('-');
                    // 详图 is dropped and leading zeros are trimmed, so the number part of DSTU-001B
                    // reads 1B and can be compared with the pair.
                    string viewNumber = name4Split[1].Replace("详图", "").TrimStart('0');

                    if (viewNumber.Replace("A", "") == aa2)
                    {
                        if (name3Split.Count() > 1)
                        {
                            //图2  图3 图11
                            string name00 = System.Text.RegularExpressions.Regex.Replace(name3Split[1], "[^0-9]+", "");
                            // A figure part without digits counts as 0, the same as a sheet
                            // without a colon; Bian writes both as 00.
                            int rvt0 = name00 == "" ? 0 : Convert.ToInt32(name00);
                            only0102Add.Add(rvt0);
                        }
                        else
                        {
                            //没图为0
                            int rvt0 = 0;
                            only0102Add.Add(rvt0);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }





                //添加存储值2
                IList<int> only0102 = BubbleSort(only0102Add);
                // Works because BubbleSort returns the list it was given.
                List<int> only0102AddsSubString = only0102 as List<int>;

                string aa1 = aa;
                foreach (int lis in only0102AddsSubString)
                {
                    // Figure numbers are left-padded to two digits, as in Bian, so 1 becomes 01
                    // and no longer shares its key with 10.
                    string i1s = lis.ToString().PadLeft(2, '0');
                    string cdd = (aa1 + i1s);
                    aa3.Add(cdd);
                }


            }

            List<string> name3 = aa3;
            return name3;

        }
        /// <summary>
        /// Builds the same key as GetBianHao for one sheet so its position can be found, for
        /// example DSTU-003B：图1 gives 3B01.
        /// </summary>
        public static string Bian(string name)
        {
            string ss1 = null;
            string name3 = null;
            string[] names = name.Split('：');
            // Follows the same rules as GetBianHao: digits before the colon are parsed as an
            // integer, so 003 becomes 3.
            string num1 = Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(names[0], "[^0-9]+", "")).ToString();
            string[] ssss = names[0].Split('-');
            string sssss = System.Text.RegularExpressions.Regex.Replace(ssss[1], "[^A-Z]+", "");

            // An empty letter part becomes A, matching the second pass of GetBianHao.
            if (sssss == "")
            {
                string s01 = "A";
                ss1 = num1 + s01;

            }
            else
            {
                ss1 = num1 + sssss;
            }


            //只有14,不是010102之类的5位数，转换成A2就成了大写的字母在后边，影响结果
            if (names.Count() > 1)
            {
                string num2 = System.Text.RegularExpressions.Regex.Replace(names[1], "[^0-9]+", "");
                // Pads a short figure number to two digits, so 图1 gives 01 and DSTU-001：图1 gives
                // 1A01.
                string num3 = num2.PadLeft(2, '0');
                name3 = ss1 + num3;

            }
            else
            {
                // No figure part gives 00, matching the 0 that GetBianHao records for a sheet
                // without a colon.
                string num4 = "00";
                name3 = (ss1 + num4);
            }

            return name3;
        }
    }
}
