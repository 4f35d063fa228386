/*
 * Lays out lattice girders and reinforcement on selected precast slabs by computing positions in
 * Revit's internal feet and writing them into parameters of each slab's family type, so every
 * instance of that type sees the values. Execute asks two yes/no questions once, then for each
 * selected instance of the family named 预制板 opens a transaction and calls the helpers in a fixed
 * order. HengJiaShu picks the girder count, HJPaiErHao lays out X-direction bars, PaiYiHao
 * optionally does the same along the span, PaiHangJia places girders from an offset taken from
 * HJPaiErHao's sorted output, and PaiDiaoDian sets lifting points. Whether any girder lands on a
 * bar position decides the replacement flag. Dividing millimetres by 304.8 converts them to feet.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace IXRIRIO
{
    /// <summary>
    /// Manual mode lets Execute open and commit its own transaction per slab; every parameter write
    /// in the helpers happens inside that open transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class W12钢筋排布 : IExternalCommand
    {
        /// <summary>
        /// Returns Succeeded once the loop finishes; selected elements that are not
        /// FamilyInstances, or belong to another family, are skipped without any message.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            // 获取 Revit 文档
            UIDocument uiDoc = revit.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            // 获取选择的元素
            Selection select = uiDoc.Selection;
            // 获取当前视图
            Autodesk.Revit.DB.View activeView = uiDoc.ActiveView;

            FilteredElementCollector flrCollector = new FilteredElementCollector(doc);

            //筛选选择集
            ICollection<ElementId> selIds = select.GetElementIds();
            IList<ElementId> listItems = selIds as List<ElementId>;

            // Both questions are asked once, before the loop, so one pair of answers applies to
            // every selected slab: the first chooses whether PaiYiHao runs and which start offset
            // the girders get, the second whether a girder that coincides with a bar sets the
            // replacement flag.
            TaskDialog taskDialog1 = new TaskDialog("提示");
            taskDialog1.MainContent = "钢筋排布范围提示：1号钢筋钢筋是否排布";
            TaskDialogCommonButtons buttonsPai1Hao = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            taskDialog1.CommonButtons = buttonsPai1Hao;
            TaskDialogResult result1 = taskDialog1.Show();

            TaskDialog taskDialog2 = new TaskDialog("提示");
            taskDialog2.MainContent = "桁架是否替代2号钢筋";
            TaskDialogCommonButtons buttonsHengJiao = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            taskDialog2.CommonButtons = buttonsHengJiao;
            TaskDialogResult result2 = taskDialog2.Show();


            // Each slab gets its own transaction, so one slab's changes are committed before the
            // next slab is processed.
            foreach (var item in listItems)
            {
                // 获取当前选择的元素
                FamilyInstance familyInstance = doc.GetElement(item) as FamilyInstance;
                //在预制板上执行
                if (familyInstance == null || familyInstance.Symbol.Family.Name != "预制板")
                    continue;

               
                using (Transaction transaction = new Transaction(doc, "配筋图标注"))
                {
                    //开启事务            
                    transaction.Start();

                    // Yes branch: girders start from the third smallest value HJPaiErHao returns.
                    // That list always holds at least four values (first offset, two 4# distances,
                    // last bar), so index 2 exists. Example: width 1000 mm and spacing 200 mm give
                    // 20, 40, 190, 390, 590, 790 mm after sorting, so yijia is 190 mm.
                    if (result1 == TaskDialogResult.Yes)
                    {
                        // 桁架排布

                        int hengJiaShu = HengJiaShu(familyInstance);
                        List<double> hengjiaWeizhi = HJPaiErHao(familyInstance);
                        hengjiaWeizhi.Sort();
                        double yijia = hengjiaWeizhi[2];
                        PaiYiHao(familyInstance);

                        List<double> PaiHangJated = PaiHangJia(familyInstance, hengJiaShu, yijia);
                        // A girder counts as standing on a distribution bar when both give the
                        // same position in millimetres, rounded like PP1.
                        List<double> TestParam = hengjiaWeizhi.Where(o => PaiHangJated.Exists(p => Math.Round(p * 304.8, 6) == Math.Round(o * 304.8, 6))).ToList();

                        // When at least one girder coincides with a bar, the second answer decides
                        // the flag; with no coincidence the flag is cleared to 0 whatever the
                        // answer was.
                        if (TestParam.Count() > 0)
                        {
                            if (result2 == TaskDialogResult.Yes)
                            {
                                familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(1);
                            }
                            else
                            {
                                familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(0);
                            }
                        }
                        else
                        {
                            familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(0);
                        }

                        // Lifting points depend only on the span, so they are set the same way in
                        // both branches.
                        PaiDiaoDian(familyInstance);
                    }
                    else
                    {
                        // No branch: PaiYiHao is skipped and the girder start is the second
                        // smallest value plus 20 mm. With the example above that is 40 + 20 = 60
                        // mm, which PaiHangJia turns into a first girder 180 mm from the edge.
                        int hengJiaShu = HengJiaShu(familyInstance);
                        List<double> hengjiaWeizhi = HJPaiErHao(familyInstance);
                        hengjiaWeizhi.Sort();
                        double yijia = hengjiaWeizhi[1] + 0.06561679790026247;

                        List<double> PaiHangJated = PaiHangJia(familyInstance, hengJiaShu, yijia);
                        // Same millimetre match as in the yes branch.
                        List<double> TestParam = hengjiaWeizhi.Where(o => PaiHangJated.Exists(p => Math.Round(p * 304.8, 6) == Math.Round(o * 304.8, 6))).ToList();

                        if (TestParam.Count() > 0)
                        {
                            if (result2 == TaskDialogResult.Yes)
                            {
                                familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(1);
                            }
                            else
                            {
                                familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(0);
                            }
                        }
                        else
                        {
                            familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋").Set(0);
                        }
                        PaiDiaoDian(familyInstance);
                    }

                    //提交事务
                    transaction.Commit();
                }




            }


            // 返回执行结果
            return Autodesk.Revit.UI.Result.Succeeded;


        }

        /// <summary>
        /// 计算桁架个数
        /// </summary>
        /// <param name="Ban"></param>
        /// <returns></returns>
        public int HengJiaShu(FamilyInstance Ban)
        {
            //取出实际板宽/跨
            Parameter param = Ban.Symbol.LookupParameter("实际板宽");
            // Returns a girder count of 2 to 6 from the real width and writes it to 桁架钢筋数. In
            // millimetres the bands end at 1200.8, 1800.8, 2400.8 and 3000.8 for 2, 3, 4 and 5.
            // Example: 2000 mm is 6.56 ft, so N is 4.
            double ShiJiKuan = param.AsDouble();
            int N = 2;
            // Comparisons are strict on both sides, so a width exactly on a band edge, such as
            // 1200.8 mm, matches no middle band and falls to the else, giving 6.
            if (ShiJiKuan < 3.939632545931758)
            {
                Ban.Symbol.LookupParameter("桁架钢筋数").Set(N);
            }
            else if (3.939632545931758 < ShiJiKuan && ShiJiKuan < 5.908136482939632)
            {
                N = 3;
                Ban.Symbol.LookupParameter("桁架钢筋数").Set(N);
            }
            else if (5.908136482939632 < ShiJiKuan && ShiJiKuan < 7.876640419947507)
            {
                N = 4;
                Ban.Symbol.LookupParameter("桁架钢筋数").Set(N);
            }
            else if (7.876640419947507 < ShiJiKuan && ShiJiKuan < 9.845144356955380)
            {
                N = 5;
                Ban.Symbol.LookupParameter("桁架钢筋数").Set(N);
            }
            else
            {
                // PaiHangJia has no case for six girders; with this count it shows a warning and
                // returns an empty list.
                N = 6;
                Ban.Symbol.LookupParameter("桁架钢筋数").Set(N);
            }

            return N;
        }

        /// <summary>
        /// 桁架间筋排布
        /// </summary>
        /// <param name="Ban"></param>
        /// <param name="hangjiashu"></param>
        public List<double> PaiHangJia(FamilyInstance Ban, int hangjiashu, double Zhi)
        {
            //设置返回值
            List<double> huanhui = new List<double>();
            Parameter pBHOuBanKuan = Ban.Symbol.LookupParameter("实际板宽");
            double _XXFBSI = pBHOuBanKuan.AsDouble();
            //获取X 向分布筋间距
            Parameter pXXFBSJJ = Ban.Symbol.LookupParameter("X向分布筋间距");
            double _XXFBSJJ = pXXFBSJJ.AsDouble();
            //计算1号筋位置
            double _1hjcz = Zhi + (double)(20 / 304.8);

            double b1 = (double)(100 / 304.8);

            // First girder distance b1 is the start offset plus 20 mm, then plus 100 mm if that
            // sum is under 150 mm, else plus 50 mm. Example: Zhi 60 mm gives 80 mm and b1 180 mm;
            // Zhi 190 mm gives 210 mm and b1 260 mm.
            if (_1hjcz < (double)(150 / 304.8))
            {
                b1 = _1hjcz + (double)(100 / 304.8);
            }
            else
            {
                b1 = _1hjcz + (double)(50 / 304.8);
            }

            double tempParam;
            //桁架排布
            switch (hangjiashu)
            {
                case 2:
                    tempParam = 0;
                    // With two girders the gap between them is kept near 600 mm: if the width
                    // minus both edge distances exceeds 600.8 mm, the gap shrinks in 50 mm steps
                    // until it is below 600.7 mm, and the rest is split evenly between the two
                    // edges.
                    if ((_XXFBSI - b1 * 2) > 1.9711286089238842)
                    {

                        double temp = _XXFBSI - b1 * 2;
                        // i is reset to 1 on each pass, so every pass removes exactly 50 mm and
                        // only the break ends the loop; temp falls each time, so the break is
                        // reached. Example: width 1000 mm and b1 180 mm give 640 mm, then 590 mm,
                        // so the edge distance becomes (1000 − 590) / 2 = 205 mm.
                        for (int i = 1; i < 6; i = 1)
                        {
                            temp = temp - i * (double)(50 / 304.8); //计算向内偏移量
                            if (temp < 1.9708005249343832)
                            {

                                double t = (_XXFBSI - temp) / 2;
                                tempParam = t;
                                break;

                            }
                        }

                    }
                    else
                    {
                        tempParam = b1;
                    }
                    //向桁架参数赋值
                    Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(tempParam);
                    Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(tempParam);
                    // Both positions are measured from the same edge, so the list is symmetric
                    // about mid-width.
                    huanhui.Add(tempParam);
                    huanhui.Add(_XXFBSI - tempParam);
                    break;
                case 3:

                    Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(b1);
                    Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(b1);
                    // The outer girders sit b1 from each edge, and the middle one sits half the
                    // remaining width minus 10 mm past the first, so it lands 10 mm short of
                    // mid-width.
                    double t3 = (_XXFBSI - b1 * 2) / 2 - (double)(10 / 304.8);
                    Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下").Set(t3);

                    huanhui.Add(b1);
                    huanhui.Add(_XXFBSI - b1);
                    huanhui.Add(t3 + b1);
                    break;
                case 4:
                    // Widths between 2381 and 2401 mm use fixed 300 mm edges, and _hj2hj1 halves
                    // what is left after the two edges and a 600 mm middle gap. Example: 2390 mm
                    // gives 595 mm, so girders at 300, 895, 1495 and 2090 mm.
                    if ((_XXFBSI > 7.811679790026246) && (_XXFBSI < 7.877296587926509))
                    {
                        double _hj2hj3 = 300 / 304.8;
                        double _hj2hj1 = (_XXFBSI - 3.9370078740157477) / 2;
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(300 / 304.8);
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(300 / 304.8);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下").Set(_hj2hj1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上").Set(_hj2hj1);

                        huanhui.Add(300 / 304.8);
                        huanhui.Add(_XXFBSI - 300 / 304.8);
                        huanhui.Add(300 / 304.8 + _hj2hj1);
                        huanhui.Add(_XXFBSI - (300 / 304.8 + _hj2hj1));
                    }
                    else
                    {
                        // The two middle girders stay 600 mm apart, and the rest after the edges
                        // is split into a lower gap 10 mm under half and an upper gap 10 mm over
                        // half. If the upper gap exceeds 601 mm, the edge distance grows until
                        // that gap drops below 600.7 mm.
                        double _hj2hj1 = (_XXFBSI - b1 * 2 - 1.9685039370078738) / 2 - (double)(10 / 304.8);
                        double _Hjxhj2 = (_XXFBSI - b1 * 2 - 1.9685039370078738) / 2 + (double)(10 / 304.8);
                        double tempParam1 = 0;
                        if (_Hjxhj2 > 1.9717847769028871)
                        {

                            double temp1 = b1;
                            // As in the two-girder case i stays 1, so temp1 grows by 10 mm per
                            // pass and the upper gap shrinks by 10 mm. Example: width 2200 mm and
                            // b1 180 mm start at 630 mm, then go to 620, 610 and 600 mm, ending
                            // with edge 210 mm and girders at 210, 790, 1390 and 1990 mm.
                            for (int i = 1; i < 6; i = 1)
                            {

                                temp1 += i * (double)(10 / 304.8);
                                double _HJXHJ2 = (_XXFBSI - temp1 * 2 - 1.9685039370078738) / 2 + (double)(10 / 304.8);
                                if (_HJXHJ2 < 1.9708005249343832)
                                {
                                    _Hjxhj2 = _HJXHJ2;
                                    _hj2hj1 = _HJXHJ2 - (double)(20 / 304.8);
                                    tempParam1 = temp1;
                                    break;
                                }
                            }
                        }
                        else
                        {

                            tempParam1 = b1;

                        }

                        Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(tempParam1);
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(tempParam1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下").Set(_hj2hj1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上").Set(_Hjxhj2);
                        // The edge girders come first, then the two middle ones; the second middle
                        // position is measured back from the far edge using the longer upper gap.
                        huanhui.Add(tempParam1);
                        huanhui.Add(_XXFBSI - tempParam1);
                        huanhui.Add(tempParam1 + _hj2hj1);
                        huanhui.Add(_XXFBSI - (tempParam1 + _Hjxhj2));




                    }
                    break;
                case 5:
                    // Widths between 2981 and 3001 mm use 300 mm edges, two 600 mm middle gaps
                    // (1800 mm subtracted in all) and a centre girder at exactly mid-width.
                    // Example: 2990 mm gives girders at 300, 895, 1495, 2095 and 2690 mm.
                    if ((_XXFBSI > 9.780183727034121) && (_XXFBSI < 9.845800524934383))
                    {
                        double _hj2hj3 = 300 / 304.8;
                        double _hj2hj1 = (_XXFBSI - 5.905511811023621) / 2;
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(_hj2hj3);
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(_hj2hj3);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下").Set(_hj2hj1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上").Set(_hj2hj1);
                        Ban.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下").Set(1.9685039370078738);

                        huanhui.Add(_hj2hj3);
                        huanhui.Add(_XXFBSI - _hj2hj3);
                        huanhui.Add(_hj2hj3 + _hj2hj1);
                        huanhui.Add(_XXFBSI - (_hj2hj3 + _hj2hj1));
                        huanhui.Add(_XXFBSI / 2);
                    }
                    else
                    {
                        // Other five-girder widths repeat the four-girder adjustment with 1200 mm
                        // reserved for the two middle gaps; the centre girder is recorded 10 mm
                        // below mid-width.
                        double _hj2hj1 = (_XXFBSI - b1 * 2 - 3.9370078740157477) / 2 - (double)(10 / 304.8);
                        double _Hjxhj2 = (_XXFBSI - b1 * 2 - 3.9370078740157477) / 2 + (double)(10 / 304.8);
                        double tempParam1 = 0;
                        if (_Hjxhj2 > 1.9717847769028871)
                        {

                            double temp1 = b1;
                            for (int i = 1; i < 6; i = 1)
                            {
                                temp1 += i * (double)(10 / 304.8);
                                double _HJXHJ2 = (_XXFBSI - temp1 * 2 - 3.9370078740157477) / 2 + (double)(10 / 304.8);
                                if (_HJXHJ2 < 1.9708005249343832)
                                {

                                    _Hjxhj2 = _HJXHJ2;
                                    _hj2hj1 = _HJXHJ2 - (double)(20 / 304.8);
                                    tempParam1 = temp1;
                                    break;

                                }
                            }
                        }
                        else
                        {

                            tempParam1 = b1;

                        }

                        Ban.Symbol.LookupParameter("第一根桁架的位置距离上").Set(tempParam1);
                        Ban.Symbol.LookupParameter("第一根桁架的位置距离下").Set(tempParam1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下").Set(_hj2hj1);
                        Ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上").Set(_Hjxhj2);
                        Ban.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下").Set(1.9685039370078738);

                        huanhui.Add(tempParam1);
                        huanhui.Add(_XXFBSI - tempParam1);
                        huanhui.Add(tempParam1 + _hj2hj1);
                        huanhui.Add(_XXFBSI - (tempParam1 + _Hjxhj2));
                        huanhui.Add(_XXFBSI / 2 - (double)(10 / 304.8));

                    }
                    break;
                // Any other count, including the 6 HengJiaShu gives for wide slabs, writes nothing
                // and returns an empty list, so Execute finds no coincidence and clears the
                // replacement flag.
                default:
                    TaskDialog.Show("提示", "警告：桁架数量数量太多无法处理！");
                    break;
            }
            return huanhui;
        }

        /// <summary>
        /// 计算4#钢筋位置
        /// </summary>
        /// <param name="Ban"></param>
        public List<double> PaiEerHao(FamilyInstance Ban)
        {
            // Spreads X-direction bars symmetrically across the width and sets the 4# edge
            // distances. The list it returns holds the bar positions followed by the two 4#
            // positions.
            List<double> huanhui = new List<double>();

            Parameter pBHOuBanKuan = Ban.Symbol.LookupParameter("实际板宽");
            double _KUANSI = pBHOuBanKuan.AsDouble();
            //获取X 向分布筋间距
            Parameter pXXFBSJJ = Ban.Symbol.LookupParameter("X向分布筋间距");
            double _XXFBSJJ = pXXFBSJJ.AsDouble();


            //计算2#5#钢筋
            double _2hjcz = ((_KUANSI - (_XXFBSJJ + 20 / 304.8)) / _XXFBSJJ);
            // n is the ceiling of (width − spacing − 20 mm) / spacing, and n bars are centred so
            // both edge distances are equal. Example: width 1000 mm and spacing 200 mm give 3.9,
            // so n is 4, the edge is (1000 − 600) / 2 = 200 mm, and bars sit at 200, 400, 600 and
            // 800 mm.
            double _2hjcz1 = Math.Ceiling(_2hjcz);
            double _2hjcz2 = (_KUANSI - _XXFBSJJ * (_2hjcz1 - 1)) / 2;
            //修改悬排值
            if (_2hjcz2 == (double)(100 / 304.8))  //上偏100时修改
            {
                _2hjcz2 = _2hjcz2 + _XXFBSJJ / 2;
            }
            huanhui.Add(_2hjcz2);

            for (int i = 1; i < _2hjcz1; i++)
            {

                double _2jjwz = _2hjcz2 + i * _XXFBSJJ;
                huanhui.Add(_2jjwz);

            }
            Ban.Symbol.LookupParameter("b1").Set(_2hjcz2 );
            //计算筋位置判断个位数切换
            double PP1 = _2hjcz2 * 304.8;
            // The 4# distance comes from the edge distance in mm modulo 50: a remainder under 20
            // gains 20 mm, zero becomes 50 mm, and any other remainder is used as is. The
            // example's 200 mm gives remainder 0, so the 4# bars sit 50 mm from each edge.
            double PP = PP1 % 50;
            if (0 < PP && PP < 20)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((PP + 20) / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP + 20) / 304.8);

                huanhui.Add((PP + 20) / 304.8);
                huanhui.Add(_KUANSI - (PP + 20) / 304.8);
            }
            else if (PP == 0)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((double)(50 / 304.8));
                Ban.Symbol.LookupParameter("4#筋距上").Set((double)(50 / 304.8));

                huanhui.Add((double)(50 / 304.8));
                huanhui.Add(_KUANSI - (double)(50 / 304.8));
            }

            else
            {

                Ban.Symbol.LookupParameter("4#筋距下").Set(PP / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set(PP / 304.8);

                huanhui.Add(PP / 304.8);
                huanhui.Add(_KUANSI - PP / 304.8);


            }
            return huanhui;
        }

        //计算间筋位置
        public List<double> HJPaiErHao(FamilyInstance Ban)
        {
            // Lays out X-direction bars from one edge and writes b1 and the 4# distances. It
            // returns the first bar offset, then the two 4# distances, then the remaining bar
            // positions, and Execute sorts this list before indexing it.
            List<double> huanhui = new List<double>();



            Parameter pBHOuBanKuan = Ban.Symbol.LookupParameter("实际板宽");
            double _KUANSI = pBHOuBanKuan.AsDouble();
            //用于取出2号筋位置
            Parameter pbhouhujinweizhi = Ban.Symbol.LookupParameter("b1");
            double _bhouhujinweizhi = pbhouhujinweizhi.AsDouble();
            //获取X 向分布筋间距
            Parameter pXXFBSJJ = Ban.Symbol.LookupParameter("X向分布筋间距");
            double _XXFBSJJ = pXXFBSJJ.AsDouble();

            Parameter pshangbian = Ban.Symbol.LookupParameter("4#筋距上");
            double _s = pshangbian.AsDouble();
            Parameter pxiabian = Ban.Symbol.LookupParameter("4#筋距下");
            double _x = pxiabian.AsDouble();

            double f1 = (_KUANSI - (_XXFBSJJ + 20 / 304.8)) / _XXFBSJJ;
            double f2 = Math.Ceiling(f1);
            // The first offset f3 averages spacing + 20 mm with the leftover after n spacings,
            // less 10 mm. Example: width 1000 mm and spacing 200 mm give n = 4, leftover 1000 −
            // 220 − 600 = 180 mm, and f3 = (220 + 180) / 2 − 10 = 190 mm.
            double _2hjcz2 = _KUANSI - (_XXFBSJJ + 20 / 304.8) - (f2 - 1) * _XXFBSJJ;
            double f3 = (_XXFBSJJ + 20 / 304.8 + _2hjcz2) / 2 - (double)(10 / 304.8); ;
            Ban.Symbol.LookupParameter("b1").Set(f3);
            huanhui.Add(f3);
            //计算筋位置判断个位数切换
            double PP1 = Math.Round(f3 * 304.8, 6);
            double PP = PP1 % 50;
            // Each band of the remainder gives its own lower and upper 4# distance, and in the
            // first four branches the upper value is 20 mm above the lower. A zero remainder gives
            // 50 and 30 mm, and a remainder of 40 or more gives PP and PP − 20. The example's
            // remainder 40 reaches the last branch: 40 mm below, 20 mm above.
            if (0 < PP && PP < 10)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((PP + 20) / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP + 40) / 304.8);

                huanhui.Add((PP + 20) / 304.8);
                huanhui.Add((PP + 40) / 304.8);
            }
            else if (PP == 10 || (10 < PP && PP < 20))
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((PP + 10) / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP + 30) / 304.8);

                huanhui.Add((PP + 10) / 304.8);
                huanhui.Add((PP + 30) / 304.8);
            }
            else if (PP == 20 || (20 < PP && PP < 30) || PP == 30)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set(PP / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP + 20) / 304.8);

                huanhui.Add(PP / 304.8);
                huanhui.Add((PP + 20) / 304.8);
            }
            else if (30 < PP && PP < 40)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((PP - 10) / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP + 10) / 304.8);

                huanhui.Add((PP - 10) / 304.8);
                huanhui.Add((PP + 10) / 304.8);
            }
            else if (PP == 0)
            {
                Ban.Symbol.LookupParameter("4#筋距下").Set((double)(50 / 304.8));
                Ban.Symbol.LookupParameter("4#筋距上").Set((double)(30 / 304.8));

                huanhui.Add((double)(50 / 304.8));
                huanhui.Add((double)(30 / 304.8));
            }

            else
            {

                Ban.Symbol.LookupParameter("4#筋距下").Set(PP / 304.8);
                Ban.Symbol.LookupParameter("4#筋距上").Set((PP - 20) / 304.8);

                huanhui.Add(PP / 304.8);
                huanhui.Add((PP - 20) / 304.8);


            }

            // The remaining bars step by the spacing from f3, and a final bar sits f3 + 20 mm from
            // the far edge. Example: (1000 − 380 − 20) / 200 = 3, so bars at 390 and 590 mm, then
            // 790 mm.
            double f4 = (_KUANSI - f3 - f3 - (double)(20 / 304.8)) / _XXFBSJJ;
            double f5 = Math.Ceiling(f4);
            for (int i = 1; i < f5; i++)
            {
                double f6 = f3 + _XXFBSJJ * i;
                huanhui.Add(f6);
            }
            huanhui.Add(_KUANSI - f3 - (double)(20 / 304.8));

            return huanhui;
        }

        /// <summary>
        /// 排一号筋
        /// </summary>
        /// <param name="Ban"></param>
        public void PaiYiHao(FamilyInstance Ban)
        {

            // Runs the same calculation as HJPaiErHao along the real span with the Y spacing,
            // writing a1 and the 3# edge distances with the same remainder bands, left taking the
            // lower value and right the upper. Nothing is returned, so Execute uses none of these
            // positions.
            Parameter pBHOuBanKuan = Ban.Symbol.LookupParameter("实际板跨");
            double _KUANSI = pBHOuBanKuan.AsDouble();
            //用于取出2号筋位置
            Parameter pbhouhujinweizhi = Ban.Symbol.LookupParameter("a1");
            double _bhouhujinweizhi = pbhouhujinweizhi.AsDouble();
            Parameter pXXFBSJJ = Ban.Symbol.LookupParameter("Y向分布筋间距");
            double _XXFBSJJ = pXXFBSJJ.AsDouble();
            Parameter pshangbian = Ban.Symbol.LookupParameter("3#筋距板边右");
            double _s = pshangbian.AsDouble();
            Parameter pxiabian = Ban.Symbol.LookupParameter("3#筋距板边左");
            double _x = pxiabian.AsDouble();

            double f1 = (_KUANSI - (_XXFBSJJ + 20 / 304.8)) / _XXFBSJJ;
            double f2 = Math.Ceiling(f1);
            double _2hjcz2 = _KUANSI - (_XXFBSJJ + 20 / 304.8) - (f2 - 1) * _XXFBSJJ;
            double f3 = (_XXFBSJJ + 20 / 304.8 + _2hjcz2) / 2 - (double)(10 / 304.8); ;
            Ban.Symbol.LookupParameter("a1").Set(f3);
            //计算筋位置判断个位数切换
            double PP1 = Math.Round(f3 * 304.8, 6);
            double PP = PP1 % 50;
            if (0 < PP && PP < 10)
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set((PP + 20) / 304.8);
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((PP + 40) / 304.8);
            }
            else if (PP == 10 || (10 < PP && PP < 20))
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set((PP + 10) / 304.8);
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((PP + 30) / 304.8);
            }
            else if (PP == 20 || (20 < PP && PP < 30) || PP == 30)
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set(PP / 304.8);
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((PP + 20) / 304.8);
            }
            else if (30 < PP && PP < 40)
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set((PP - 10) / 304.8);
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((PP + 10) / 304.8);
            }
            else if (PP == 0)
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set((double)(50 / 304.8));
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((double)(30 / 304.8));
            }

            else
            {
                Ban.Symbol.LookupParameter("3#筋距板边左").Set(PP / 304.8);
                Ban.Symbol.LookupParameter("3#筋距板边右").Set((PP - 20) / 304.8);
            }
        }


        /// <summary>
        /// 配置吊点
        /// </summary>
        public void PaiDiaoDian(FamilyInstance Ban)
        {
            // Spans under 3000 mm (9.8425 ft) get two lifting points and longer ones three; the
            // lifting point type is 1 in both cases.
            Parameter pDaoKuan = Ban.Symbol.LookupParameter("实际板跨");
            double _DaoKuan = pDaoKuan.AsDouble();
            if (_DaoKuan < 9.84251968503937)
            {
                Ban.Symbol.LookupParameter("吊点类型").Set(1);
                Ban.Symbol.LookupParameter("吊点数").Set(2);
            }
            else
            {
                Ban.Symbol.LookupParameter("吊点类型").Set(1);
                Ban.Symbol.LookupParameter("吊点数").Set(3);
            }
        }
    }
}
