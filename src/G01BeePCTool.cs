/*
 * A Revit external command that runs one manual transaction over the current selection and shows a
 * dialog with the "钢筋编号" value of each "直钢筋" instance lying along world X. The class also holds
 * drawing helpers for "预制板" precast slab instances. PouMianBiaoZhu dimensions the span and
 * overhangs in "前立面" section views placed on the selected sheets, and PeiJinBiaoZhu dimensions bar
 * positions in "俯视图(2)" plan views. Both place 1 mm detail-line stubs, read references from them
 * through GetLineReference and GetLineReferenceDian, and get offsets from the slab type through
 * GetHengX, GJWZ, GetHangJia and Get2Hao. A separate group of static string routines builds sorted
 * codes from slab numbers and attachment types, with keys of the kind GetBanShu counts. Lengths
 * are Revit internal feet, so millimetre constants are divided by 304.8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB.Structure;
using View = Autodesk.Revit.DB.View;//指定必需的命名空间，否则具有歧义


namespace IXRIRIO
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for the command, so every model change below
    /// has to sit inside a Transaction that the code starts itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class G01BeePCTool : Autodesk.Revit.UI.IExternalCommand
    {
        /// <summary>
        /// Returns Succeeded once GJBHH returns. An exception thrown inside the using block leaves
        /// it before Commit, and disposing a started Transaction rolls its changes back.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData revit, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = revit.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Selection selection = uiDoc.Selection;
            ICollection<ElementId> selectedIds = selection.GetElementIds();
            List<ElementId> ids = selectedIds as List<ElementId>;
            #region  --- 配筋图标注方法
            // GJBHH runs inside this single transaction, whose work is kept only if GJBHH returns
            // normally.
            using (Transaction ts = new Transaction(doc, @"配筋图标注"))
            {
                ts.Start();
                GJBHH(doc, ids);
                ts.Commit();
            }
            #endregion

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        #region --- 钢筋编号
        /// <summary>
        /// Walks the ids and skips anything that is not a FamilyInstance, is not located by a
        /// curve, or whose curve is not a straight Line. It shows one TaskDialog per remaining
        /// "直钢筋" bar, so five matching bars raise five dialogs in selection order.
        /// </summary>
        public static void GJBHH(Document doc, List<ElementId> ids)
        {
            List<double> shuC = new List<double>();
            List<string> BianHaoList = new List<string>();
            foreach(var id in ids)
            {
                FamilyInstance GJ = doc.GetElement(id) as FamilyInstance;
                if (GJ == null)
                {
                    continue;
                }
                LocationCurve lc = GJ.Location as LocationCurve;
                if (lc == null)
                {
                    continue;
                }
                Line line = lc.Curve as Line;
                if (line == null)
                {
                    continue;
                }
                XYZ dir = line.Direction;
                // Direction is a unit vector, so an X of exactly 1 or -1 means the bar lies along
                // world X. Bars along Y, or slightly off axis (X = 0.9999), fail this exact
                // comparison.
                if((dir.X == 1 || dir.X == -1) && GJ.Symbol.Family.Name == "直钢筋")
                {
                    // The length is read as its display string, with project units applied, while
                    // the number is read as a raw string parameter.
                    string LeiXing = GJ.LookupParameter("钢筋长度").AsValueString();
                    string BianHao = GJ.LookupParameter("钢筋编号").AsString();
                    string total = LeiXing + BianHao;
                    TaskDialog.Show("a", BianHao);
                }
            }

        }
        #endregion


        #region --- 旋转构件
        public void XuanZhuan(List<ElementId> duo, Document doc)
        {
        }

        #endregion
        #region --- 编号排序
        /// <summary>
        /// Sorts the list in place into ascending order and returns the same list object. Each
        /// outer pass bubbles the smallest remaining value from the end down to index i. For
        /// [3,1,2], pass 0 swaps 3 and 1 to give [1,3,2], and pass 1 swaps 3 and 2 to give [1,2,3].
        /// A list with zero or one items makes last at most 0, so no pass runs.
        /// </summary>
        public static IList<int> BubbleSort(IList<int> list)
        {
            try
            {
                // last stays fixed at Count-1, while i marks the sorted front that the inner loop
                // stops above.
                for (int last = list.Count - 1, i = 0; i < last; i++)
                {
                    for (int j = last; j > i; j--)
                    {
                        if (list[j - 1].CompareTo(list[j]) > 0)
                        {
                            int temp = list[j];
                            list[j] = list[j - 1];
                            list[j - 1] = temp;
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Turns names shaped like "X-12B：3" into ordered codes in three passes. First it collects
        /// the distinct numbers formed by all digits before the full-width colon and sorts them.
        /// Then each number gets its sorted capital-letter tags from the segment after the first
        /// '-', with "A" used when there is none. Finally each number+letter prefix collects its
        /// attachment digits and emits prefix plus the two-character padded suffix. "X-12B：3" gives
        /// "12B30", and "X-12" with no colon gives "12A00".
        /// </summary>
        public static List<string> GetBianHao(List<string> name)
        {
            List<int> numbers = new List<int>();
            foreach (string item in name)
            {
                // The split is on the full-width colon '：', not the ASCII ':'. A name without it
                // yields a single part, which stands for "no attachment".
                string[] parts = item.Split('：');
                string digits = Regex.Replace(parts[0], "[^0-9]+", "");
                // The digits are every digit left of the colon, including any before the '-'. A
                // name with none there leaves an empty string, on which Convert.ToInt32 throws
                // FormatException.
                int number = Convert.ToInt32(digits);
                if (!numbers.Exists(o => o == number))
                {
                    numbers.Add(number);
                }
            }
            // BubbleSort sorts numbers in place and returns that same List, so the cast yields the
            // sorted numbers list itself.
            List<int> sorted = BubbleSort(numbers) as List<int>;
            List<string> prefixes = new List<string>();
            foreach (int number in sorted)
            {
                string numberText = number.ToString();
                List<string> letters = new List<string>();
                foreach (string item in name)
                {
                    string[] parts = item.Split('：');
                    string digits = Regex.Replace(parts[0], "[^0-9]+", "");
                    // Matching is textual: an item belongs to this number when its digit string
                    // equals number.ToString().
                    if (numberText == digits)
                    {
                        // segments[1] needs at least one '-' in the part before the colon; without
                        // one, the index throws IndexOutOfRangeException.
                        string[] segments = parts[0].Split('-');
                        string letter = Regex.Replace(segments[1], "[^A-Z]+", "");
                        if (letter == "")
                        {
                            letters.Add("A");
                        }
                        else
                        {
                            letters.Add(letter);
                        }
                    }
                }
                // Letters are sorted before the prefixes are added, so for number 12 with tags B
                // and A the prefixes come out "12A" then "12B". The Exists check drops repeats.
                letters.Sort();
                foreach (string letter in letters)
                {
                    if (!prefixes.Exists(o => o == numberText + letter))
                    {
                        prefixes.Add(numberText + letter);
                    }
                }
            }
            List<string> result = new List<string>();
            foreach (string prefix in prefixes)
            {
                // Every 'A' is removed, so the default prefix "12A" becomes key "12" and matches
                // items written "X-12" with no letter tag.
                string key = prefix.Replace("A", "");
                List<int> suffixes = new List<int>();
                foreach (string item in name)
                {
                    string[] parts = item.Split('：');
                    string[] segments = parts[0].Split('-');
                    // "详图" is removed from the segment before it is compared with the key.
                    string segment = segments[1].Replace("详图", "");
                    if (segment == key)
                    {
                        // Items with an attachment contribute its digits as the suffix, and items
                        // without one contribute 0. Duplicate suffixes are kept, so two items
                        // "X-12B：3" emit "12B30" twice.
                        if (parts.Count() > 1)
                        {
                            string digits = Regex.Replace(parts[1], "[^0-9]+", "");
                            suffixes.Add(Convert.ToInt32(digits));
                        }
                        else
                        {
                            suffixes.Add(0);
                        }
                    }
                }
                List<int> sortedSuffixes = BubbleSort(suffixes) as List<int>;
                foreach (int suffix in sortedSuffixes)
                {
                    // PadRight appends zeros on the right: suffix 3 becomes "30", 12 stays "12",
                    // and 0 becomes "00".
                    result.Add(prefix + suffix.ToString().PadRight(2, '0'));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the same code as GetBianHao for a single name, with no sorting. "X-12B：3" gives
        /// "12B30", and "X-12" gives "12A00". The suffix is taken from the digit text itself, so
        /// "03" stays "03" here, whereas GetBianHao parses it to 3 and pads it to "30".
        /// </summary>
        public static string Bian(string name)
        {
            string prefix = null;
            string code = null;
            string[] parts = name.Split('：');
            string digits = Regex.Replace(parts[0], "[^0-9]+", "");
            string[] segments = parts[0].Split('-');
            string letter = Regex.Replace(segments[1], "[^A-Z]+", "");
            if (letter == "")
            {
                prefix = digits + "A";
            }
            else
            {
                prefix = digits + letter;
            }
            if (parts.Count() > 1)
            {
                string suffix = Regex.Replace(parts[1], "[^0-9]+", "");
                code = prefix + suffix.PadRight(2, '0');
            }
            else
            {
                code = prefix + "00";
            }
            return code;
        }

        /// <summary>
        /// Counts "预制板" generic-model instances in the whole document by their "编号" value, joined
        /// with "附件类型" when that is filled. Two slabs numbered "X-12" with attachment "3" give the
        /// entry "X-12：3" → 2.
        /// </summary>
        public static Dictionary<string, int> GetBanShu(Document doc)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // Both filters apply: only FamilyInstance elements in the generic-model category are
            // enumerated.
            collector.OfCategory(BuiltInCategory.OST_GenericModel).OfClass(typeof(FamilyInstance));
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (FamilyInstance ban in collector)
            {
                if (ban.Symbol.Family.Name.ToString() == "预制板")
                {
                    string bianHao = ban.LookupParameter("编号").AsString();
                    string fuJian = ban.LookupParameter("附件类型").AsString();
                    string key = null;
                    // An empty or unfilled attachment type gives the bare number. Otherwise the
                    // full-width colon joins them, in the same format that GetBianHao and Bian split on.
                    if (string.IsNullOrEmpty(fuJian))
                    {
                        key = bianHao;
                    }
                    else
                    {
                        key = bianHao + "：" + fuJian;
                    }
                    if (counts.ContainsKey(key))
                    {
                        counts[key] = counts[key] + 1;
                    }
                    else
                    {
                        counts.Add(key, 1);
                    }
                }
            }
            return counts;
        }
        #endregion
        #region --- 配筋图标注
        /// <summary>
        /// For each selected sheet, finds placed section views whose name starts with "前立面". For
        /// every "预制板" instance in such a view it draws four 1 mm vertical detail stubs 400 mm
        /// below the slab origin, at the slab start, the span end, the left overhang end and the
        /// right overhang end. It then places one "WW-集中标注" dimension through all the stubs. It
        /// starts its own transactions, so it has to be called while no other transaction is open
        /// on the document.
        /// </summary>
        public void PouMianBiaoZhu(Document doc, List<ElementId> ids)
        {
            XYZ Point2 = new XYZ();
            double zongw = 0;
            string banlxx = "";
            double xdw = 0;
            double zzw = 0;
            foreach (var id in ids)
            {
                ViewSheet vs = doc.GetElement(id) as ViewSheet;
                if (vs == null)
                {
                    continue;
                }
                // Ids of the views placed on this sheet; non-sheet ids were skipped above.
                ICollection<ElementId> allplaced2 = vs.GetAllPlacedViews();

                foreach (ElementId eyu2 in allplaced2)
                {
                    ViewSection e = doc.GetElement(eyu2) as ViewSection;
                    if (e == null)
                    {
                        continue;
                    }
                    string ssa = e.Name.ToString();
                    // The first three characters are compared, and shorter names are used whole.
                    string Name2 = ssa.Length >= 3 ? ssa.Substring(0, 3) : ssa;
                    if (Name2 == "前立面")
                    {
                        View view = doc.GetElement(eyu2) as View;
                        // A collector given a view id returns only the elements visible in that
                        // view, so only slabs shown in this elevation are processed.
                        FilteredElementCollector colle3 = new FilteredElementCollector(doc, view.Id);



                        List<ElementId> list = new List<ElementId>();
                        foreach (Element element in colle3)
                        {
                            list.Add(element.Id);

                        }

                        List<double> shuY = new List<double>();
                        ReferenceArray refarr = new ReferenceArray();
                        List<ElementId> delete = new List<ElementId>();
                        List<ElementId> ele = new List<ElementId>();


                        FilteredElementCollector collector = new FilteredElementCollector(doc);
                        collector.OfClass(typeof(DimensionType));
                        // Holds every dimension type named "WW-集中标注". When the document has none,
                        // ls.First() below throws InvalidOperationException.
                        List<DimensionType> ls = new List<DimensionType>();
                        foreach (DimensionType dt in collector)
                        {
                            if(dt.Name.ToString() == "WW-集中标注")
                            {
                                ls.Add(dt);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        foreach (ElementId idyy in list)
                        {
                            #region --- 预制板
                            // Each element gets its own transaction. The continue statements leave
                            // the using block before Commit, and disposal then rolls back a
                            // transaction that changed nothing.
                            using (Transaction ts = new Transaction(doc, @"trans"))
                            {
                                ts.Start();
                                FamilyInstance yuzhi = doc.GetElement(idyy) as FamilyInstance;
                                if (yuzhi == null)
                                {
                                    continue;
                                }
                                if (yuzhi.Symbol.Family.Name.ToString() == "预制板")
                                {
                                    
                                    // Span and width come from the type (Symbol), so all instances
                                    // of one slab type give the same values.
                                    Parameter SYWEI = yuzhi.Symbol.LookupParameter("实际板跨");
                                    zongw = SYWEI.AsDouble();
                                    LocationPoint LP = yuzhi.Location as LocationPoint;
                                    Point2 = LP.Point;
                                    double yrotation = LP.Rotation;
                                    Parameter YBK = yuzhi.Symbol.LookupParameter("实际板宽");
                                    double YBKK = YBK.AsDouble();
                                    Parameter IDS = view.LookupParameter("远剪裁偏移");
                                    // The slab width is written into the view's "远剪裁偏移" parameter.
                                    // With several slabs in one view, the last one processed sets
                                    // the final value.
                                    IDS.Set(YBKK);



                                    Parameter wty = yuzhi.Symbol.LookupParameter("2#筋类型");
                                    banlxx = wty.AsValueString();
                                    List<double> hgweizhi = new List<double>();
                                    // GetHengX returns [left, right] for "2#筋类型" values "0" to
                                    // "3". Any other value returns an empty list, and hgweizhi[0]
                                    // then throws ArgumentOutOfRangeException.
                                    hgweizhi = GetHengX(yuzhi, banlxx);
                                    xdw = hgweizhi[0];
                                    zzw = hgweizhi[1];
                                    // 400 mm in feet, about 1.312 ft. All stubs sit this far below
                                    // the slab origin, at Y equal to origin Y plus the slab width.
                                    double jingj = 400 / 304.8;
                                    XYZ ptKai = new XYZ(Point2.X, Point2.Y + YBKK, Point2.Z - jingj);
                                    XYZ ptKai2 = new XYZ(Point2.X, Point2.Y + YBKK, Point2.Z - jingj - 1 / 304.8);
                                    // Each pair of points is a stub 1 mm long, pointing down in Z.
                                    // For a 3000 mm span with 90 mm overhangs each side, the X
                                    // offsets from the origin are 0, 3000, -90 and 3090 mm.
                                    XYZ ptZheng1 = new XYZ(Point2.X + zongw, Point2.Y + YBKK, Point2.Z - jingj);
                                    XYZ ptZheng12 = new XYZ(Point2.X + zongw, Point2.Y + YBKK, Point2.Z - jingj - 1 / 304.8);
                                    XYZ ptFu1 = new XYZ(Point2.X - xdw, Point2.Y + YBKK, Point2.Z - jingj);
                                    XYZ ptFu12 = new XYZ(Point2.X - xdw, Point2.Y + YBKK, Point2.Z - jingj - 1 / 304.8);
                                    XYZ ptZhengF = new XYZ(Point2.X + zongw + zzw, Point2.Y + YBKK, Point2.Z - jingj);
                                    XYZ ptZhengF2 = new XYZ(Point2.X + zongw + zzw, Point2.Y + YBKK, Point2.Z - jingj - 1 / 304.8);




                                    Line BdsZ = Line.CreateBound(ptKai, ptKai2);
                                    Line BdsDZP = Line.CreateBound(ptZheng1, ptZheng12);
                                    Line BdsD = Line.CreateBound(ptFu1, ptFu12);
                                    Line BdsDe = Line.CreateBound(ptZhengF, ptZhengF2);
                                    Line BJLine = Line.CreateBound(ptFu1, ptZhengF);
                                    DetailCurve DC2 = doc.Create.NewDetailCurve(view, BdsZ);
                                    DetailCurve ds2 = doc.Create.NewDetailCurve(view, BdsDZP);
                                    DetailCurve DCS2 = doc.Create.NewDetailCurve(view, BdsD);
                                    DetailCurve DCPz2 = doc.Create.NewDetailCurve(view, BdsDe);
                                    // ele is shared by every slab in the view, so stubs accumulate
                                    // in the order start, span end, left overhang, right overhang
                                    // for each slab in turn.
                                    ele.Add(DC2.Id);
                                    ele.Add(ds2.Id);
                                    ele.Add(DCS2.Id);
                                    ele.Add(DCPz2.Id);



                                }
                                else
                                {
                                    continue;
                                }


                                ts.Commit();
                            }
                            #endregion
                        }
                        List<XYZ> pp = new List<XYZ>();
                        foreach (ElementId eleid in ele)
                        {
                            // ComputeReferences must be true for GetEndPointReference to return
                            // references that NewDimension can use.
                            Options newO = new Options();
                            newO.ComputeReferences = true;
                            newO.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                            CurveElement typ = doc.GetElement(eleid) as CurveElement;
                            GeometryElement curCrvGeoElem = typ.get_Geometry(newO);

                            foreach (GeometryObject geoObj in curCrvGeoElem)
                            {
                                if (geoObj is Line)
                                {
                                    Curve crv = geoObj as Curve;
                                    // The reference of end 0, the upper end of each stub, goes
                                    // into the dimension. End 1, 1 mm lower, is kept only to place
                                    // the dimension line.
                                    Reference cRefStart = crv.GetEndPointReference(0);
                                    refarr.Append(cRefStart);

                                    XYZ p = crv.GetEndPoint(1);
                                    pp.Add(p);

                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }

                        // The dimension line runs from the first stub's end to the last stub's
                        // end, which in creation order are the slab start and the right overhang
                        // end. A view without a slab has no stubs and gets no dimension.
                        if (pp.Count == 0)
                        {
                            continue;
                        }
                        XYZ PXY = pp.First();
                        XYZ PXY2 = pp.Last();
                        Line Wa = Line.CreateBound(PXY, PXY2);
                        // The line runs along X in the elevation, so BasisY turns the offset
                        // into Z: 3000 mm below the stubs.
                        Line br = Wa.CreateOffset(-3000 / 304.8, XYZ.BasisY) as Line;//引线定位

                        // The dimension gets a transaction of its own because each slab's stubs
                        // were already committed separately above.
                        using (Transaction t = new Transaction(doc, "trans"))
                        {
                            t.Start();
                            DimensionType dt = ls.First();
                            // NewDimension measures between the references in refarr order, so for
                            // one slab the four stubs yield segments of the kind start→span
                            // end→left overhang→right overhang.
                            Dimension dim = doc.Create.NewDimension(view, br, refarr, dt);


                            t.Commit();
                        }
                    }
                    else if(Name2 == "左立面")
                    {
                        continue;
                    }
                }
            }
        }


        #endregion
        #region --- 平面配筋图标注方法
        /// <summary>
        /// For each selected sheet, handles placed plan views whose name starts with "俯视图(2)". It
        /// reads one "预制板" slab's span, width and bar parameters, and sorts "附加筋-直筋（单）" bars into X
        /// and Y offsets. After removing old dimensions of two named types, it places one row of
        /// stubs along the span (X) and one along the width (Y), rotates them with the slab, and
        /// dimensions each row. It opens no transaction, so the caller must already have one open
        /// for the rotations, deletions and creations to succeed.
        /// </summary>
        public void PeiJinBiaoZhu(Document doc, List<ElementId> ids)
        {
            #region --- 标注类型
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(DimensionType));
            List<DimensionType> ls = new List<DimensionType>();
            foreach (DimensionType dt in collector)
            {
                if (dt.Name.ToString() == "WW-集中标注")
                {
                    ls.Add(dt);
                }
            }
            #endregion
            foreach (ElementId id in ids)
            {
                ViewSheet vs = doc.GetElement(id) as ViewSheet;
                if (vs == null)
                {
                    continue;
                }
                ICollection<ElementId> allplaced2 = vs.GetAllPlacedViews();
                foreach (ElementId eyu2 in allplaced2)
                {
                    #region  --- 平面选择
                    ViewPlan vp = doc.GetElement(eyu2) as ViewPlan;
                    if (vp == null)
                    {
                        continue;
                    }
                    string ssa = vp.Name.ToString();
                    // "俯视图(2)" is six characters long, so only names starting with exactly that
                    // text match.
                    string Name2 = ssa.Length >= 6 ? ssa.Substring(0, 6) : ssa;
                    if (Name2 == "俯视图(2)")
                    {
                        View view = doc.GetElement(eyu2) as View;
                        FilteredElementCollector collector1 = new FilteredElementCollector(doc, view.Id);
                        List<ElementId> list = new List<ElementId>();
                        foreach (Element element in collector1)
                        {
                            list.Add(element.Id);

                        }
                        #endregion
                        #region --- 基础参数
                        ElementId yu = new ElementId(0);
                        // yu is overwritten for each slab found, so when a view shows several
                        // slabs, the last one in collector order is used.
                        foreach (ElementId ida in list)
                        {
                            FamilyInstance Fban = doc.GetElement(ida) as FamilyInstance;
                            if (Fban == null)
                            {
                                continue;
                            }
                            if (Fban.Symbol.Family.Name.ToString() == "预制板")
                            {
                                yu = ida;

                            }
                            else
                            {
                                continue;
                            }
                        }
                        FamilyInstance ban = doc.GetElement(yu) as FamilyInstance;
                        if (ban == null)
                        {
                            continue;
                        }
                        LocationPoint LP = ban.Location as LocationPoint;
                        XYZ Point2 = LP.Point;
                        double Rotation = LP.Rotation;
                        Parameter shu = ban.Symbol.LookupParameter("实际板跨");
                        double l = shu.AsDouble();
                        Parameter shux = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                        double Rotation2 = shux.AsDouble();
                        Parameter sx = ban.Symbol.LookupParameter("实际板宽");
                        double ox = sx.AsDouble();
                        Parameter ju = ban.Symbol.LookupParameter("3#筋距板边左");
                        double lshuang1 = ju.AsDouble();
                        Parameter ju2 = ban.Symbol.LookupParameter("3#筋距板边右");
                        double lshuang2 = ju2.AsDouble();
                        Parameter XL = ban.Symbol.LookupParameter("a1");
                        double a1 = XL.AsDouble();
                        Parameter xb = ban.Symbol.LookupParameter("Y向分布筋间距");
                        double lxy = xb.AsDouble();
                        Parameter sg = ban.Symbol.LookupParameter("1#钢筋数");
                        int count = sg.AsInteger();

                        #region --- 桁架
                        List<double> shuC = new List<double>();
                        List<double> shuC2 = new List<double>();
                        foreach (ElementId ida in list)
                        {
                            FamilyInstance Fg = doc.GetElement(ida) as FamilyInstance;
                            if (Fg == null)
                            {
                                continue;
                            }
                            // This compares the instance's Name, which is its type name, not the
                            // family name used for the slab test.
                            if (Fg.Name.ToString() == "附加筋-直筋（单）")
                            {
                                // The bar's location is turned by minus the slab rotation about a
                                // vertical axis through the slab origin. That puts the bar into
                                // slab-aligned axes, where its distances to the span edge line
                                // (bg) and the width edge line (bg2) become plain Y and X offsets.
                                LocationPoint lbg = Fg.Location as LocationPoint;
                                XYZ point = lbg.Point;
                                Line bb = Line.CreateBound(Point2, new XYZ(Point2.X, Point2.Y, Point2.Z + 2));
                                lbg.Rotate(bb, -Rotation);
                                XYZ bgps = lbg.Point;
                                Line bg = Line.CreateBound(new XYZ(Point2.X, Point2.Y, point.Z), new XYZ(Point2.X + l, Point2.Y, point.Z));
                                // Line.Distance measures to the bounded segment, so a bar lying
                                // beyond the span ends is measured to the nearest segment end
                                // rather than perpendicular to the edge.
                                double dianxian = bg.Distance(bgps);

                                Line bg2 = Line.CreateBound(new XYZ(Point2.X, Point2.Y, point.Z), new XYZ(Point2.X, Point2.Y + ox, point.Z));
                                double dianxian2 = bg2.Distance(bgps);
                                // Rotating back by the same angle returns the bar to where it was,
                                // leaving only its offsets recorded.
                                lbg.Rotate(bb, Rotation);
                                double dianz = lbg.Rotation;
                                // 5/57.29 rad is about 5 degrees. Bars turned a quarter or
                                // three-quarter turn from the slab, within that tolerance, record
                                // their offset from the span edge in shuC, which later gives the
                                // Y-row stubs. With slab rotation 0 and bar rotation π/2, 1.5708
                                // lies inside (1.4835, 1.6581), so the bar goes to shuC. All other
                                // bars record their offset from the width edge in shuC2, which
                                // gives the X-row stubs.
                                if (dianz - 5.0 / 57.29 < Rotation + 90.0 / 180.0 * Math.PI && Rotation + 90.0 / 180.0 * Math.PI < dianz + 5.0 / 57.29 || dianz - 5.0 / 57.29 < Rotation + 270.0 / 180.0 * Math.PI && Rotation + 270.0 / 180.0 * Math.PI < dianz + 5.0 / 57.29 || dianz - 5.0 / 57.29 < Rotation - 90.0 / 180.0 * Math.PI && Rotation - 90.0 / 180.0 * Math.PI < dianz + 5.0 / 57.29 || dianz - 5.0 / 57.29 < Rotation - 270.0 / 180.0 * Math.PI && Rotation - 270.0 / 180.0 * Math.PI < dianz + 5.0 / 57.29)
                                {
                                    // Duplicates are found by exact double equality, so two bars
                                    // at the same offset produce one stub.
                                    if (!(shuC.Exists(p => p == dianxian)))
                                    {
                                        shuC.Add(dianxian);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (!(shuC2.Exists(p => p == dianxian2)))
                                    {
                                        shuC2.Add(dianxian2);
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
                        #endregion
                        #endregion
                        #region --- 删除重标注
                        // Existing dimensions named "WW-集中标注" or "WW - 集中标注Short" in the view are
                        // deleted first, so repeated runs replace these dimensions rather than
                        // adding more.
                        List<ElementId> eleDele = new List<ElementId>();
                        foreach (ElementId ela in list)
                        {
                            Dimension dime = doc.GetElement(ela) as Dimension;
                            if (dime == null)
                            {
                                continue;
                            }
                            if (dime.Name.ToString() == "WW-集中标注" || dime.Name.ToString() == "WW - 集中标注Short")
                            {
                                eleDele.Add(ela);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        foreach (ElementId elet in eleDele)
                        {
                            doc.Delete(elet);
                        }
                        #endregion
                        #region --- 纵线
                        // This vertical axis through the slab origin is the pivot for rotating
                        // every stub. Points are built in unrotated slab axes and then turned by
                        // the slab rotation.
                        Line ydsxbz = Line.CreateBound(Point2, new XYZ(Point2.X, Point2.Y, Point2.Z + 2));
                        List<XYZ> til = new List<XYZ>();
                        til.Add(Point2);
                        XYZ Point02 = new XYZ(Point2.X + lshuang1, Point2.Y, Point2.Z);
                        til.Add(Point02);
                        XYZ ttt = new XYZ(Point2.X + a1, Point2.Y, Point2.Z);
                        til.Add(ttt);
                        // This is the gap between the last distribution point, a1 + (count-1)·lxy,
                        // and the span end. With span 3000, a1 100, spacing 200 and count 15, the
                        // gap is 100 mm. If the right edge distance is also 100, count drops to
                        // 14, so the loop stops at 2700 mm instead of 2900 mm.
                        double xydian = l - a1 - (count - 1) * lxy;
                        if (xydian < lshuang2 || xydian == lshuang2)
                        {
                            count = count - 1;
                        }
                        // Adds the points a1 + yy·lxy for yy from 1 to count-1. a1 itself is
                        // already in the list.
                        for (int yy = 1; yy < count; yy++)
                        {




                            XYZ t1 = new XYZ(Point2.X + a1 + yy * lxy, Point2.Y, Point2.Z);
                            til.Add(t1);
                        }
                        XYZ XYZ3 = new XYZ(Point2.X + l, Point2.Y, Point2.Z);
                        til.Add(XYZ3);
                        foreach (double twe in shuC2)
                        {
                            XYZ XYZ5a = new XYZ(Point2.X + twe, Point2.Y, Point2.Z);
                            // Each shuC2 offset is inserted at index 1, pushing earlier inserts
                            // right, so these points end up just after the origin in reverse shuC2
                            // order.
                            til.Insert(1, XYZ5a);
                        }
                        XYZ XYZ4 = new XYZ(Point2.X + l - lshuang2, Point2.Y, Point2.Z);
                        // This point, span minus the right edge distance, is appended last, so the
                        // dimension line below ends at it.
                        til.Add(XYZ4);
                        List<ElementId> lDC = new List<ElementId>();
                        foreach (XYZ p1 in til)
                        {
                            // Each stub is 1 mm long in -Y. Its end 1 reference, read by
                            // GetLineReference, is the end that gets dimensioned.
                            XYZ XYZ2 = new XYZ(p1.X, p1.Y - 1 / 304.8, p1.Z);
                            Line bsd = Line.CreateBound(p1, XYZ2);
                            DetailCurve dc = doc.Create.NewDetailCurve(view, bsd);
                            ElementTransformUtils.RotateElement(doc, dc.Id, ydsxbz, Rotation);
                            lDC.Add(dc.Id);
                        }
                        ReferenceArray refarr1 = GetLineReference(doc, lDC);
                        ElementId skj = lDC.Last();
                        // Returns end 0 of the last stub after rotation, which is the rotated XYZ4
                        // point.
                        XYZ skjPont = GetLineReferenceDian(doc, skj);
                        Line bds = Line.CreateBound(Point2, skjPont);
                        // The offset is 2 internal units, which is 2 ft or 609.6 mm, sideways in
                        // plan. The BasisZ normal keeps the line in the horizontal plane.
                        Line brs = bds.CreateOffset(2, XYZ.BasisZ) as Line;
                        DimensionType dts = ls.First();
                        Dimension dims = doc.Create.NewDimension(view, brs, refarr1, dts);
                        // The dimension's "引线" parameter is set to 0; Set reports success in its
                        // return value.
                        bool bss = dims.LookupParameter("引线").Set(0);
                        DimensionSegmentArray segs3s = dims.Segments;
                        List<DimensionSegment> WINDIMWEIZHI1 = new  List<DimensionSegment>();
                        foreach (DimensionSegment txts in segs3s)
                        {
                            double? txtNows = txts.Value;
                            // 51 mm is about 0.1673 ft. Segments shorter than that are collected
                            // in WINDIMWEIZHI1.
                            if (txtNows < 51 / 304.8 && txtNows != null)
                            {
                                WINDIMWEIZHI1.Add(txts);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        #endregion
                        #region --- 横线
                        // GJWZ gives the Y-row points: the origin, the 2# bar offsets that are not
                        // truss positions, and the full width.
                        List<XYZ> xyz = GJWZ(doc, ban);
                        foreach (double i in shuC)
                        {
                            XYZ aaye = new XYZ(Point2.X, Point2.Y + i, Point2.Z);
                            // shuC offsets are inserted at index 1 in the same way as shuC2, just
                            // after the origin.
                            xyz.Insert(1, aaye);
                        }
                        List<ElementId> bj = new List<ElementId>();
                        foreach (XYZ p1 in xyz)
                        {
                            // Horizontal 1 mm stubs pointing in -X, so the dimension measures
                            // along the slab width.
                            XYZ pd1 = new XYZ(p1.X - 1 / 304.8, p1.Y, p1.Z);
                            Line brrs1 = Line.CreateBound(p1, pd1);
                            DetailCurve DChx = doc.Create.NewDetailCurve(view, brrs1);
                            ElementTransformUtils.RotateElement(doc, DChx.Id, ydsxbz, Rotation);
                            bj.Add(DChx.Id);
                        }
                        ReferenceArray refarr2 = GetLineReference(doc, bj);
                        ElementId hou = bj.Last();
                        XYZ haozhi = GetLineReferenceDian(doc, hou);
                        Line brr = Line.CreateBound(Point2, haozhi);
                        Parameter shus = ban.Symbol.LookupParameter("2#筋类型");
                        string namei = shus.AsValueString();
                        List<double> hengweizhi = GetHengX(ban, namei);
                        double qounxdw = hengweizhi[1];
                        // The offset distance is the span plus the right overhang from GetHengX
                        // plus 1 ft (304.8 mm). GetHengX has to return two values for this slab's
                        // "2#筋类型", or hengweizhi[1] throws.
                        Line brr2 = brr.CreateOffset(l + qounxdw + 1, XYZ.BasisZ) as Line;
                        DimensionType dt = ls.First();
                        Dimension dim333 = doc.Create.NewDimension(view, brr2, refarr2, dt);
                        bool bsss = dim333.LookupParameter("引线").Set(0);
                        DimensionSegmentArray segs3 = dim333.Segments;
                        List<DimensionSegment> WINDIMWEIZHI2 = new List<DimensionSegment>();
                        foreach (DimensionSegment txt in segs3)
                        {
                            double? txtNow = txt.Value;
                            if (txtNow < 51 / 304.8 && txtNow != null)
                            {
                                WINDIMWEIZHI2.Add(txt);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        #endregion
                    }
                }
            }




        }
        #endregion


        #region --- 公共函数
        /// <summary>
        /// Builds a ReferenceArray from the end 1 reference of every Line in each element's
        /// geometry, in id order. Each id must resolve to a DetailLine; for any other element the
        /// cast gives null and the get_Geometry call fails.
        /// </summary>
        public ReferenceArray GetLineReference(Document doc, List<ElementId> ids)
        {
            ReferenceArray refarr = new ReferenceArray();
            foreach (ElementId id in ids)
            {
                Options newO = new Options();
                newO.ComputeReferences = true;
                newO.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                DetailLine ds2 = doc.GetElement(id) as DetailLine;
                GeometryElement curCrvGeoElem = ds2.get_Geometry(newO);
                foreach (GeometryObject geoObj in curCrvGeoElem)
                {
                    if (geoObj is Line)
                    {
                        Curve crv = geoObj as Curve;
                        Reference cRefStart = crv.GetEndPointReference(1);
                        XYZ p = crv.GetEndPoint(0);
                        refarr.Append(cRefStart);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return refarr;
        }
        /// <summary>
        /// Returns the end 0 point of the last Line in the detail line's geometry, or null when the
        /// geometry holds no Line.
        /// </summary>
        public XYZ GetLineReferenceDian(Document doc, ElementId ids)
        {
            XYZ CC = null;
            Options newO = new Options();
            newO.ComputeReferences = true;
            newO.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
            DetailLine ds2 = doc.GetElement(ids) as DetailLine;
            GeometryElement curCrvGeoElem = ds2.get_Geometry(newO);
            foreach (GeometryObject geoObj in curCrvGeoElem)
            {
                if (geoObj is Line)
                {
                    Curve crv = geoObj as Curve;
                    Reference cRefStart = crv.GetEndPointReference(1);
                    CC = crv.GetEndPoint(0);
                }
                else
                {
                    continue;
                }
            }
            return CC;
        }
        /// <summary>
        /// Returns the points for the Y row: the slab origin, then origin plus each 2# bar offset
        /// that is not also a truss offset, then origin plus the width. Points keep their X and Z
        /// from the origin.
        /// </summary>
        public List<XYZ> GJWZ(Document doc, FamilyInstance ban)
        {
            List<double> shuX = new List<double>();
            List<double> heng = new List<double>();
            heng = GetHangJia(doc, ban);
            LocationPoint LP = ban.Location as LocationPoint;
            XYZ Point = LP.Point;
            double ByRotation = LP.Rotation;
            Parameter shpu = ban.Symbol.LookupParameter("实际板宽");
            double dp = shpu.AsDouble();
            List<double> shuge = Get2Hao(doc, ban);
            // Except drops values found in the truss list by exact equality and also removes
            // duplicates. Get2Hao lists "width minus 4#筋距上" twice, so only one copy survives. A
            // bar 100 mm from the edge that coincides with a truss at 100 mm is removed.
            shuX = shuge.Except(heng).ToList();
            List<XYZ> vvv = new List<XYZ>();
            vvv.Add(Point);
            foreach (double i in shuX)
            {
                XYZ XYZb = new XYZ(Point.X, Point.Y + i, Point.Z);
                vvv.Add(XYZb);
            }
            vvv.Add(new XYZ(Point.X, Point.Y + dp, Point.Z));
            return vvv;
        }
        /// <summary>
        /// Reads "桁架钢筋数" as display text and, for "2" to "6", returns that many truss offsets
        /// across the width, taken alternately from the bottom and the top edge. For 4 trusses with
        /// width 1200, first truss 150 from each edge and second spacing 300 from each side, the
        /// result is [150, 1050, 450, 750]. Any other text returns an empty list.
        /// </summary>
        public List<double> GetHangJia(Document doc, FamilyInstance ban)
        {
            List<double> shuX = new List<double>();
            Parameter shj = ban.Symbol.LookupParameter("桁架钢筋数");
            string shu = shj.AsValueString();
            Parameter shpu = ban.Symbol.LookupParameter("实际板宽");
            double dp = shpu.AsDouble();
            if (shu == "2")
            {
                Parameter shz = ban.Symbol.LookupParameter("第一根桁架的位置距离下");
                double shix = shz.AsDouble();
                shuX.Add(shix);
                Parameter shsx = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                double shsix = shsx.AsDouble();

                shuX.Add(dp - shsix);
            }
            else if (shu == "3")
            {
                Parameter shz = ban.Symbol.LookupParameter("第一根桁架的位置距离下");
                double shix = shz.AsDouble();
                shuX.Add(shix);
                Parameter shsx = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                double shsix = shsx.AsDouble();

                shuX.Add(dp - shsix);
                Parameter shixw = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                double shixs = shixw.AsDouble();
                // The second truss from the bottom sits at the first bottom offset plus the bottom
                // spacing.
                shuX.Add(shix + shixs);

            }
            else if (shu == "4")
            {
                Parameter shz = ban.Symbol.LookupParameter("第一根桁架的位置距离下");
                double shix = shz.AsDouble();
                shuX.Add(shix);
                Parameter shsx = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                double shsix = shsx.AsDouble();

                shuX.Add(dp - shsix);
                Parameter shixw = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                double shixs = shixw.AsDouble();
                shuX.Add(shix + shixs);
                Parameter shssx = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                double shixssx = shssx.AsDouble();
                // The second truss from the top sits at the width minus the first top offset minus
                // the top spacing.
                shuX.Add(dp - shsix - shixssx);
            }
            else if (shu == "5")
            {
                Parameter shz = ban.Symbol.LookupParameter("第一根桁架的位置距离下");
                double shix = shz.AsDouble();
                shuX.Add(shix);
                Parameter shsx = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                double shsix = shsx.AsDouble();

                shuX.Add(dp - shsix);
                Parameter shixw = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                double shixs = shixw.AsDouble();
                shuX.Add(shix + shixs);
                Parameter shssx = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                double shixssx = shssx.AsDouble();
                shuX.Add(dp - shsix - shixssx);
                Parameter shixsa = ban.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下使用值");
                double shixsas = shixsa.AsDouble();
                shuX.Add(shix + shixs + shixsas);


            }
            else if (shu == "6")
            {
                Parameter shz = ban.Symbol.LookupParameter("第一根桁架的位置距离下");
                double shix = shz.AsDouble();
                shuX.Add(shix);
                Parameter shsx = ban.Symbol.LookupParameter("第一根桁架的位置距离上");
                double shsix = shsx.AsDouble();

                shuX.Add(dp - shsix);
                Parameter shixw = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                double shixs = shixw.AsDouble();
                shuX.Add(shix + shixs);
                Parameter shssx = ban.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                double shixssx = shssx.AsDouble();
                shuX.Add(dp - shsix - shixssx);
                Parameter shixsa = ban.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下使用值");
                double shixsas = shixsa.AsDouble();
                shuX.Add(shix + shixs + shixsas);
                Parameter shtsa = ban.Symbol.LookupParameter("第三根桁架与第二根桁架的距离上使用值");
                double shtsaw = shtsa.AsDouble();
                shuX.Add(dp - shsix - shixssx - shtsaw);
            }
            else
            {

            }
            return shuX;
        }
        /// <summary>
        /// Lists 2# bar offsets in Y: the bottom 4# edge distance, width minus the top one, b1, the
        /// bars spaced up to 50 mm short of the width, and again width minus the top distance.
        /// </summary>
        public List<double> Get2Hao(Document doc, FamilyInstance ban)
        {
            List<double> shu23 = new List<double>();
            Parameter shzb = ban.Symbol.LookupParameter("实际板宽");
            double dpb = shzb.AsDouble();
            Parameter sb = ban.Symbol.LookupParameter("4#筋距下");
            double hens = sb.AsDouble();
            shu23.Add(hens);
            Parameter sxc = ban.Symbol.LookupParameter("4#筋距上");
            double shuz = sxc.AsDouble();
            shu23.Add(dpb - shuz);
            Parameter xcc = ban.Symbol.LookupParameter("b1");
            double xcl = xcc.AsDouble();
            shu23.Add(xcl);
            Parameter xcb = ban.Symbol.LookupParameter("X向分布筋间距");
            double xc = xcb.AsDouble();
            Parameter xcbc = ban.Symbol.LookupParameter("2#钢筋数");
            int xccc = xcbc.AsInteger();
            // The loop adds b1 + k·spacing for every k from 1 while k is below (width − 50 mm −
            // b1)/spacing. With width 1200, b1 100 and spacing 200 the limit is 5.25, which gives
            // 300, 500, 700, 900 and 1100 mm.
            double scgdb = (dpb - 50 / 304.8 - xcl) / xc;
            for (int xcdg = 1; xcdg < scgdb; xcdg++)
            {
                double hgvfdb = 0;
                hgvfdb = xcl + xcdg * xc;
                shu23.Add(hgvfdb);
            }
            Parameter shba = ban.Symbol.LookupParameter("实际板宽");
            double dba = shba.AsDouble();
            Parameter sca = ban.Symbol.LookupParameter("4#筋距上");
            double hensa = sca.AsDouble();
            shu23.Add(dba - hensa);
            return shu23;
        }
        /// <summary>
        /// Returns two offsets chosen by the type text. "0" or "4" reads l1 and l2. "1" reads δ1 +
        /// 290 mm and l2. "2" reads l1 and δ2 + 290 mm. Any other text reads δ1 + 290 mm and δ2 +
        /// 290 mm. Each branch adds two values, so the list always has two entries.
        /// </summary>
        public static List<double> GetShuY(FamilyInstance ban, string LeiXing)
        {
            List<double> shuY = new List<double>();
            if (LeiXing == "0" || LeiXing == "4")
            {
                Parameter BWeiZhiX = ban.Symbol.LookupParameter("单向板参数l1");
                double l = BWeiZhiX.AsDouble();
                shuY.Add(l);
                Parameter BWeiZhiY = ban.Symbol.LookupParameter("单向板参数l2");
                double lshuang = BWeiZhiY.AsDouble();
                shuY.Add(lshuang);
            }
            else if (LeiXing == "1")
            {
                Parameter BWdelta = ban.Symbol.LookupParameter("δ1");
                double lsh = BWdelta.AsDouble();
                shuY.Add(lsh + 290 / 304.8);
                Parameter BWeizhi = ban.Symbol.LookupParameter("双向边板参数l2");
                double lshaung2 = BWeizhi.AsDouble();
                shuY.Add(lshaung2);
            }
            else if (LeiXing == "2")
            {
                Parameter BWBWei = ban.Symbol.LookupParameter("双向边板参数l1");
                double lwy = BWBWei.AsDouble();
                shuY.Add(lwy);
                Parameter BWeizhi = ban.Symbol.LookupParameter("δ2");
                double lshaung2 = BWeizhi.AsDouble();
                shuY.Add(lshaung2 + 290 / 304.8);
            }
            else
            {
                Parameter BWdelta = ban.Symbol.LookupParameter("δ1");
                double lsh = BWdelta.AsDouble();
                shuY.Add(lsh + 290 / 304.8);
                Parameter BWeizhi = ban.Symbol.LookupParameter("δ2");
                double lshaung2 = BWeizhi.AsDouble();
                shuY.Add(lshaung2 + 290 / 304.8);
            }
            return shuY;
        }

        /// <summary>
        /// Returns [left, right] overhang lengths for the 2# bar types "0" to "3", with 290 mm
        /// added to each δ value. PouMianBiaoZhu subtracts the first from the slab start and adds
        /// the second past the span end. Any other type text returns an empty list, which indexing
        /// callers cannot handle.
        /// </summary>
        public static List<double> GetHengX(FamilyInstance ban, string Jl)
        {
            List<double> heng = new List<double>();
            if (Jl == "0")
            {
                Parameter BWeiZhiX = ban.Symbol.LookupParameter("2#单向板参数l1");
                double l = BWeiZhiX.AsDouble();
                heng.Add(l);
                Parameter BWeiZhiY = ban.Symbol.LookupParameter("2#单向板参数l2");
                double lshuang = BWeiZhiY.AsDouble();
                heng.Add(lshuang);

            }
            else if (Jl == "1")
            {
                Parameter BWdelta = ban.Symbol.LookupParameter("2#δ1");
                double lsh = BWdelta.AsDouble();
                heng.Add(lsh + 290 / 304.8);
                Parameter BWeizhi = ban.Symbol.LookupParameter("2#双向板参数l2");
                double lshaung2 = BWeizhi.AsDouble();
                heng.Add(lshaung2);
            }
            else if (Jl == "2")
            {
                Parameter BWdelta = ban.Symbol.LookupParameter("2#双向板参数l1");
                double lsh = BWdelta.AsDouble();
                heng.Add(lsh);
                Parameter BWeizhi = ban.Symbol.LookupParameter("2#δ2");
                double lshaung2 = BWeizhi.AsDouble();
                heng.Add(lshaung2 + 290 / 304.8);
            }
            else if (Jl == "3")
            {
                Parameter BWdelta = ban.Symbol.LookupParameter("2#δ1");
                double lsh = BWdelta.AsDouble();
                heng.Add(lsh + 290 / 304.8);
                Parameter BWeizhi = ban.Symbol.LookupParameter("2#δ2");
                double lshaung2 = BWeizhi.AsDouble();
                heng.Add(lshaung2 + 290 / 304.8);
            }
            return heng;
        }
        #endregion
    }
}
