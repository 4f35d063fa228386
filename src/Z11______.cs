/*
 * Places straight additional-bar instances on each selected precast slab instance and orients them
 * with the slab. For every selected instance of the slab family, it reads the girder count and
 * offsets from the slab's type to find the girder positions across the width. It then lists the
 * distribution-bar offsets and keeps those that coincide with a girder. If the type's replacement
 * flag is "1", it places one bar near each end of the span at every kept offset, using the top
 * face that GetBan and GetBanMian find on the nested concrete slab. Each slab gets its own
 * transaction, and any exception ends the command as Failed with its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

namespace IXRIRIO
{
    /// <summary>
    /// Manual transaction mode means nothing is written unless the command opens a transaction
    /// itself, which it does once per slab below.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    internal class Z11自动附加钢筋 : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            UIDocument uiDoc = revit.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            Selection pikc = uiDoc.Selection;
            Autodesk.Revit.DB.View viw = uiDoc.ActiveView;

            // Only generic-model family types are scanned; the loop keeps the first whose name
            // matches exactly, and the variable stays null when none does.
            FilteredElementCollector coll = new FilteredElementCollector(doc);
            coll.OfCategory(BuiltInCategory.OST_GenericModel).OfClass(typeof(FamilySymbol));
            FamilySymbol familySymbol_自动附加钢筋 = null;
            foreach (FamilySymbol f in coll)
            {
                if (object.Equals("附加筋-直筋（单）", f.Name.ToString()))
                {
                    FamilySymbol item = f;
                    familySymbol_自动附加钢筋 = item;
                    break;
                }
            }

            #region 创建桁架
            // The selection is read once, and each selected id is handled on its own; a failure on
            // one slab returns at once, skipping the rest.
            ICollection<ElementId> selectElement = pikc.GetElementIds();
            List<ElementId> selectElements = selectElement as List<ElementId>;
            foreach (ElementId el in selectElements)
            {
                Element element = doc.GetElement(el);
                FamilyInstance familyInstance = element as FamilyInstance;
                // xyz becomes the slab's insertion point, from which every bar point is offset.
                XYZ xyz = null;
                double DLLod = 0, DLLod1 = 0;
                double DLLod2 = 0, DLLod3 = 0;
                double DLLod4 = 0, DLLod5 = 0;
                // li holds the slab rotation in degrees, added before bars are placed and read
                // back with First in the rotation pass.
                List<double> li = new List<double>();

                // Ends up holding the offsets across the slab width, measured from the insertion
                // point, where bars are placed; an empty list means no bars for this slab.
                List<double> li_换班上1 = new List<double>();
                // Elements that are not family instances of the slab family are skipped with no
                // message.
                if (familyInstance != null && familyInstance.Symbol.Family.Name.ToString() == "预制板")
                {
                    #region 预制板计算桁架位置准备
                    // Any exception while reading the girder or bar parameters ends the command as
                    // Failed with its message.
                    try
                    {
                        List<double> li_桁架位置判断 = new List<double>();
                        LocationPoint location_桁架位置判断 = familyInstance.Location as LocationPoint;
                        // Radians to degrees; the value is divided by the same factor again before
                        // rotating the bars.
                        double rot = location_桁架位置判断.Rotation * 57.29577952;
                        li.Add(rot);
                        // The girder count is compared as its display string, so only the exact
                        // texts "2" to "6" select a branch.
                        Parameter para_桁架位置判断 = familyInstance.Symbol.LookupParameter("桁架钢筋数"); 
                        string bannumber_桁架位置判断 = para_桁架位置判断.AsValueString();

                        Parameter para_桁架位置判断1 = familyInstance.Symbol.LookupParameter("实际板宽");
                        double len = para_桁架位置判断1.AsDouble();

                        // Each branch lists girder offsets from the lower edge: the first at x
                        // from the bottom, the next at len - x1 from the top, then inner ones
                        // stepping inward by the spacing parameters. For count 4 with len 2.0, x
                        // 0.5, x1 0.4, y 0.6 and y1 0.5 the list is 0.5, 1.6, 1.1, 1.1.
                        if (bannumber_桁架位置判断 == "2")
                        {
                            Parameter para_桁架位置判断2 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离下");
                            double x = para_桁架位置判断2.AsDouble();
                            li_桁架位置判断.Add(x);
                            Parameter para_桁架位置判断3 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double x1 = para_桁架位置判断3.AsDouble();
                            li_桁架位置判断.Add(len - x1);
                        }
                        else if (bannumber_桁架位置判断 == "3")
                        {
                            Parameter para = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离下");
                            double x = para.AsDouble();
                            li_桁架位置判断.Add(x);

                            Parameter para1 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double x1 = para1.AsDouble();
                            li_桁架位置判断.Add(len - x1);

                            Parameter para2 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                            double y = para2.AsDouble();
                            li_桁架位置判断.Add(x + y);
                        }
                        else if (bannumber_桁架位置判断 == "4")
                        {
                            Parameter para = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离下");
                            double x = para.AsDouble();
                            li_桁架位置判断.Add(x);

                            Parameter para1 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double x1 = para1.AsDouble();
                            li_桁架位置判断.Add(len - x1);

                            Parameter para2 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                            double y = para2.AsDouble();
                            li_桁架位置判断.Add(x + y);

                            Parameter para3 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                            double y1 = para3.AsDouble();
                            li_桁架位置判断.Add(len - x1 - y1);
                        }
                        else if (bannumber_桁架位置判断 == "5")
                        {
                            Parameter para = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离下");
                            double x = para.AsDouble();
                            li_桁架位置判断.Add(x);

                            Parameter para1 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double x1 = para1.AsDouble();
                            li_桁架位置判断.Add(len - x1);

                            Parameter para2 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                            double y = para2.AsDouble();
                            li_桁架位置判断.Add(x + y);

                            Parameter para3 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                            double y1 = para3.AsDouble();
                            li_桁架位置判断.Add(len - x1 - y1);
                            Parameter para4 = familyInstance.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下使用值");
                            double y3 = para4.AsDouble();
                            li_桁架位置判断.Add(x + y + y3);
                        }
                        else if (bannumber_桁架位置判断 == "6")
                        {
                            Parameter para = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离下");
                            double x = para.AsDouble();
                            li_桁架位置判断.Add(x);

                            Parameter para1 = familyInstance.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double x1 = para1.AsDouble();
                            li_桁架位置判断.Add(len - x1);

                            Parameter para2 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离下使用值");
                            double y = para2.AsDouble();
                            li_桁架位置判断.Add(x + y);

                            Parameter para3 = familyInstance.Symbol.LookupParameter("第二根桁架与第一根桁架的距离上使用值");
                            double y1 = para3.AsDouble();
                            li_桁架位置判断.Add(len - x1 - y1);

                            Parameter para4 = familyInstance.Symbol.LookupParameter("第三根桁架与第二根桁架的距离下使用值");
                            double y3 = para4.AsDouble();
                            li_桁架位置判断.Add(x + y + y3);

                            Parameter para5 = familyInstance.Symbol.LookupParameter("第三根桁架与第二根桁架的距离上使用值");
                            double y31 = para5.AsDouble();
                            li_桁架位置判断.Add(len - x1 - y1 - y31);
                        }
                        else
                        {
                            // Any other girder count stops the whole command; bars already
                            // committed for earlier slabs stay in the model.
                            return Result.Failed;
                        }


                        // li_1 holds the distribution-bar offsets: B1 first, then B1 + j*X1 for
                        // each step j.
                        List<double> li_1 = new List<double>();
                        Parameter para_1 = familyInstance.Symbol.LookupParameter("b1");
                        double B1 = para_1.AsDouble();
                        li_1.Add(B1);
                        Parameter para_1_1 = familyInstance.Symbol.LookupParameter("X向分布筋间距");
                        double X1 = para_1_1.AsDouble();

                        Parameter para_1_2 = familyInstance.Symbol.LookupParameter("2#钢筋数");
                        double geshu = para_1_2.AsInteger();

                        // Loop bound: with len 2.0, B1 0.1 and X1 0.2 this gives (2.0 - 0.164 -
                        // 0.1) / 0.2 + 2, about 10.68. j then runs 1 to 10, adding offsets 0.3 to
                        // 2.1.
                        double geshu1 = (len - 0.16404199475065617 - B1) / X1 + 2;
                        for (double j = 1; j < geshu1; j++)
                        {
                            double e = 0;
                            e = (B1 + j * X1);
                            li_1.Add(e);
                        }
                        // Keeps only distribution-bar offsets that equal a girder offset in
                        // millimetres, rounded to 6 places.
                        li_换班上1 = li_1.Where(o => li_桁架位置判断.Exists(p => Math.Round(p * 304.8, 6) == Math.Round(o * 304.8, 6))).ToList();
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the message Revit shows for a Failed result.
                        message = ex.Message;
                        return Result.Failed;
                    }
                    #endregion

                    #region 查找预制板的板Id，查找板类型的平面
                    // A slab without the nested slab or its top face has no face; placing bars on
                    // it then fails inside the transaction below.
                    ElementId subelement = GetBan(doc, familyInstance);
                    Face banmian = subelement == null ? null : GetBanMian(doc, subelement);
                    double mianji = banmian == null ? 0 : banmian.Area;
                    #endregion

                    // Bars are placed only when at least one offset matched a girder and this flag
                    // reads "1"; otherwise the slab is left unchanged.
                    Parameter para_桁架是否替换2 = familyInstance.Symbol.LookupParameter("桁架是否替换2#钢筋");
                    string bl_桁架是否替换2 = para_桁架是否替换2.AsValueString();
                    if (li_换班上1.Count() > 0 && bl_桁架是否替换2 == "1")
                    {
                        // The insertion point is read here, inside the placing branch, so xyz
                        // stays null for slabs that get no bars.
                        LocationPoint location = familyInstance.Location as LocationPoint;
                        xyz = location.Point;

                        // The span is added to the insertion point's X to reach the far end, where
                        // the second row of bars goes.
                        Parameter para4 = familyInstance.Symbol.LookupParameter("实际板跨");
                        double len_实际板跨 = para4.AsDouble();

                        Parameter par = familyInstance.Symbol.LookupParameter("2#筋类型"); //0：Y配筋 1：Y向上配筋  2：Y向下配筋 3：Y向上下配筋
                        string a = par.AsValueString();

                        // δ1 lengthens the start-end bar and δ2 the far-end bar in the cases that
                        // use them.
                        Parameter par_2 = familyInstance.Symbol.LookupParameter("2#δ1");
                        double x = par_2.AsDouble();

                        Parameter par_3 = familyInstance.Symbol.LookupParameter("2#δ2");
                        double x1 = par_3.AsDouble();

                        Parameter par_单向板参数l2 = familyInstance.Symbol.LookupParameter("2#单向板参数l2");
                        DLLod1 = par_单向板参数l2.AsDouble();

                        Parameter par_单向板参数l1 = familyInstance.Symbol.LookupParameter("2#单向板参数l1");
                        DLLod = par_单向板参数l1.AsDouble();

                        // The two-way l1 and l2 values are used only by cases "1" and "2"; case
                        // "0" uses the one-way pair.
                        Parameter par_单向板参数l3 = familyInstance.Symbol.LookupParameter("2#双向板参数l2");
                        DLLod2 = par_单向板参数l3.AsDouble();

                        Parameter par_单向板参数l4 = familyInstance.Symbol.LookupParameter("2#双向板参数l1");
                        DLLod3 = par_单向板参数l4.AsDouble();

                        Parameter para_附加筋直径 = familyInstance.Symbol.LookupParameter("2#钢筋直径");
                        double fjjzj = para_附加筋直径.AsDouble();

                        // Compared with the text "是" when setting the bar position on each placed
                        // bar.
                        Parameter par2 = familyInstance.Symbol.LookupParameter("桁架是否下移");
                        string capA = par2.AsValueString();

                        Parameter para3 = familyInstance.Symbol.LookupParameter("预制板厚");
                        double len3 = para3.AsDouble();

                        int x2 = 0,x3=0;
                        double x4 = 0;
                        double x5 = 0;
                        // Each case sets the bar lengths (DLLod4 at the start end, DLLod5 at the
                        // far end) and the X offsets x4 and x5. x2 and x3 become the bar-type
                        // values: 1 at the start end for cases "1" and "3", 2 at the far end for
                        // "2" and "3", otherwise 0.
                        if (a == "0")    // y配筋
                        {
                            // Case "0": fixed lengths, placed half a length in from the one-way l1
                            // and l2 values; x4 = DLLod4/2 - l1 measured from the start, x5 =
                            // -(DLLod5/2 - l2) measured from the far end.
                            DLLod4 = 1.9685039370078738;
                            DLLod5 = 1.9701443569553805;
                            x4 = DLLod4 / 2 - DLLod;
                            x5 = -(DLLod5 / 2 - DLLod1);
                        }
                        else if (a == "1")   //y 上钢筋
                        {
                            DLLod5 = 1.9685039370078738;
                            // A start-end bar of this kind grows with δ1, and its offset x4 is
                            // worked out from that same length, so a larger δ1 moves the bar as
                            // well as lengthening it.
                            DLLod4 = 1.3976377952755905 + x + 0.9514435695538057;
                            x2 = 1;
                            x4 = DLLod4 / 2 + 0.07874015748031496 - (x + 0.9514435695538057);
                            x5 = -(DLLod5 / 2 - DLLod2);
                        }
                        else if (a == "2")   //y 下钢筋
                        {
                            DLLod4 = 1.9685039370078738;
                            DLLod5 = 1.3976377952755905 + x1 + 0.9514435695538057;
                            x3 = 2;
                            x4 = DLLod4 / 2 - DLLod3;
                            x5 = -(DLLod5 / 2 + 0.07874015748031496 - (x1 + 0.9514435695538057));
                        }
                        else if (a == "3")  //上下钢筋
                        {
                            DLLod4 = 1.3976377952755905 + x + 0.9514435695538057;
                            DLLod5 = 1.3976377952755905 + x1 + 0.9514435695538057;
                            x3 = 2;
                            x2 = 1;
                            x4 = DLLod4 / 2 + 0.07874015748031496 - (x + 0.9514435695538057);
                            x5 = -(DLLod5 / 2 + 0.07874015748031496 - (x1 + 0.9514435695538057));
                        }
                        else
                        {
                            x2 = 0;
                            x3 = 0;
                        }


                        // Start-end points: X = origin + x4, Y = origin + offset, Z unchanged. The
                        // offsets are applied along the model axes, as if the slab were unrotated,
                        // and the rotation pass below swings them into place.
                        li_换班上1.Sort();
                        List<XYZ> lst_pt_上 = new List<XYZ>();
                        foreach (double i in li_换班上1)
                        {
                            XYZ xyz1 = new XYZ(xyz.X + x4, xyz.Y + i, xyz.Z);
                            lst_pt_上.Add(xyz1);
                        }
                        li_换班上1.Sort();
                        List<XYZ> lst_pt_下 = new List<XYZ>();
                        foreach (double i1 in li_换班上1)
                        {
                            // Far-end points share the same Y offsets but sit at origin + span +
                            // x5, so both rows line up across the width.
                            XYZ xyz1 = new XYZ(xyz.X + len_实际板跨 + x5, xyz.Y + i1, xyz.Z);
                            lst_pt_下.Add(xyz1);
                        }

                        // Collects every created bar, both rows, so the rotation pass can run
                        // after all of them exist.
                        List<ElementId> id_pt = new List<ElementId>();
                        try
                        {
                            // One transaction per slab; if anything throws before Commit,
                            // disposing the transaction rolls back this slab's bars, and the catch
                            // returns Failed.
                            using (Transaction trans = new Transaction(doc, "创建附加筋"))
                            {
                                // Activation and creation must happen inside the started
                                // transaction.
                                trans.Start();
                                // A type that has never been placed must be activated first.
                                if (!familySymbol_自动附加钢筋.IsActive)
                                {
                                    familySymbol_自动附加钢筋.Activate();
                                }
                                foreach (XYZ i in lst_pt_上)
                                {
                                    // Each bar is hosted on the slab's top face at the computed
                                    // point, with (0,1,1) as the reference direction. A null face
                                    // or a null bar type throws here and ends in the catch.
                                    FamilyInstance instance = doc.Create.NewFamilyInstance(banmian, i, new XYZ(0, 1, 1), familySymbol_自动附加钢筋);

                                    // The start-end row gets bar type x2, fixed diameter,
                                    // flat-length and bend-radius values in internal units, and a
                                    // fixed GJTypeID text.
                                    instance.LookupParameter("钢筋类型").Set(x2);
                                    instance.LookupParameter("钢筋直径").Set(0.026246719160104987);
                                    instance.LookupParameter("钢筋长度").Set(DLLod4);
                                    instance.LookupParameter("板厚").Set(len3);
                                    instance.LookupParameter("上钢筋平直段长度").Set(0.13123359580052493);
                                    instance.LookupParameter("钢筋转弯半径").Set(0.06561679790026247);
                                    instance.LookupParameter("GJTypeID").Set("12001");

                                    // When the flag equals "是", the bar position is the base
                                    // value; otherwise it is raised by the bar diameter read from
                                    // the slab type.
                                    if (capA == "是")
                                    {
                                        instance.LookupParameter("钢筋位置").Set(0.049212598425196846);
                                    }
                                    else
                                    {
                                        instance.LookupParameter("钢筋位置").Set(0.049212598425196846 + fjjzj);
                                    }

                                    id_pt.Add(instance.Id);
                                }
                                foreach (XYZ i in lst_pt_下)
                                {
                                    FamilyInstance instance = doc.Create.NewFamilyInstance(banmian, i, new XYZ(0, 1, 1), familySymbol_自动附加钢筋);

                                    // The far-end row mirrors the start row but uses x3, DLLod5
                                    // and the lower flat-length parameter.
                                    instance.LookupParameter("钢筋类型").Set(x3);
                                    instance.LookupParameter("钢筋直径").Set(0.026246719160104987);
                                    instance.LookupParameter("钢筋长度").Set(DLLod5);
                                    instance.LookupParameter("板厚").Set(len3);
                                    instance.LookupParameter("下钢筋平直段长度").Set(0.13123359580052493);
                                    instance.LookupParameter("钢筋转弯半径").Set(0.06561679790026247);
                                    instance.LookupParameter("GJTypeID").Set("12001");

                                    if (capA == "是")
                                    {
                                        instance.LookupParameter("钢筋位置").Set(0.049212598425196846);
                                    }
                                    else
                                    {
                                        instance.LookupParameter("钢筋位置").Set(0.049212598425196846 + fjjzj);
                                    }

                                    id_pt.Add(instance.Id);
                                }

                                // Every bar is turned by the slab's own angle about a vertical
                                // axis through the slab insertion point. This brings points laid
                                // out along the model axes into the slab's orientation.
                                foreach (ElementId id in id_pt)
                                {
                                    FamilyInstance instance = doc.GetElement(id) as FamilyInstance;
                                    LocationPoint location_rot = instance.Location as LocationPoint;
                                    XYZ p = XYZ.Zero;
                                    XYZ p1 = XYZ.Zero;

                                    double rot = li.First();
                                    // CreateBound needs two distinct points, so the axis runs from
                                    // the insertion point to 2 units above it.
                                    p1 = new XYZ(xyz.X, xyz.Y, xyz.Z + 2);
                                    Line lne1 = Autodesk.Revit.DB.Line.CreateBound(xyz, p1);
                                    location_rot.Rotate(lne1, rot / 57.29577952);
                                }
                                trans.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            message = ex.Message;
                            return Result.Failed;
                        }
                    }
                }
            }
            #endregion
            // Succeeded is returned even when no bars were placed.
            return Result.Succeeded;
        }
        /// <summary>
        /// Returns a planar face with a normal of exactly +Z from the solids in the element's
        /// nested geometry instances. The last one found wins, and null comes back when the element
        /// is not a family instance or no such face exists.
        /// </summary>
        private Face GetBanMian(Document doc, ElementId id)
        {
            Face banmian = null;
            FamilyInstance element = doc.GetElement(id) as FamilyInstance;
            if (element != null)
            {
                Options op = new Options();
                // References are computed so that the returned face carries a reference that can
                // host a face-based instance.
                op.ComputeReferences = true;
                op.DetailLevel = ViewDetailLevel.Fine;
                GeometryElement geeElement = element.get_Geometry(op);
                foreach (GeometryObject gObject in geeElement)
                {
                    // Only geometry under a geometry instance is searched, and only through its
                    // symbol geometry; solids at the top level are not examined.
                    if (gObject is GeometryInstance)
                    {
                        GeometryInstance gInstance = gObject as GeometryInstance;
                        GeometryElement gE = gInstance.SymbolGeometry;
                        foreach (GeometryObject gO in gE)
                        {
                            if (gO is Solid)
                            {
                                Solid so = gO as Solid;
                                foreach (Face face in so.Faces)
                                {
                                    PlanarFace planarFace = face as PlanarFace;
                                    if (planarFace == null)
                                    {
                                        continue;
                                    }
                                    XYZ normal = planarFace.FaceNormal;
                                    // Exact equality keeps only faces pointing straight up; a face
                                    // tilted even slightly, or the bottom face, is ignored.
                                    if (normal.Z == 1)    //设置板顶为工作平面，钢筋将自动设置当前平面
                                    {
                                        banmian = face;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return banmian;
        }

        #region 查找图元中包含的板图元的ID
        /// <summary>
        /// Scans the instance's sub-components and returns the id of the last one whose name
        /// matches exactly, or null when none matches or there are no sub-components.
        /// </summary>
        private ElementId GetBan(Document doc, FamilyInstance fam)
        {
            ElementId id_板 = null;
            ICollection<ElementId> ids = fam.GetSubComponentIds();
            foreach (ElementId id in ids)
            {
                FamilyInstance instance = doc.GetElement(id) as FamilyInstance;
                string name = instance.Name;
                if (name == "板混凝土")
                {
                    id_板 = id;
                }
            }
            return id_板;
        }
        #endregion
    }
}
