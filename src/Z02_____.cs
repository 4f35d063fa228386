/*
 * Annotates precast slab instances of family "预制板" in the current selection, drawing into the
 * active view. First it clears earlier output: matching dimensions, some detail lines and lifting
 * symbols of type "WW_TagBan吊点". It then places new lifting symbols, draws short tick lines,
 * strings three dimensions through the ticks and moves a title text note. Slabs are read twice;
 * the first pass fills parallel lists indexed by slab (angle, location point, first lifting-point
 * index), and banOf maps each new symbol and tick back to that index. All geometry is built in the
 * slab's unrotated frame and then rotated about a vertical axis through the slab's point by the
 * slab's angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
namespace IXRIRIO
{

    /// <summary>
    /// Manual mode means Revit opens no transaction for the command, so every change below must run
    /// inside a Transaction that the code starts and commits itself.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    public class Z02模板图标注:IExternalCommand
    {
        /// <summary>
        /// Returns Failed with the exception text in message when anything escapes the main try
        /// block, and Succeeded otherwise. Several steps swallow their own errors and simply
        /// produce less output.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData revit, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Every symbol, detail curve and dimension made below goes into this active view.
            UIDocument uidoc1 = revit.Application.ActiveUIDocument;
            Autodesk.Revit.DB.Document doc = uidoc1.Document;
            View v = doc.ActiveView;
            FilteredElementCollector collector1 = new FilteredElementCollector(doc);
            // Narrows the collector to detail component types only; the wanted type is picked out
            // by name further down.
            collector1.OfCategory(BuiltInCategory.OST_DetailComponents).OfClass(typeof(FamilySymbol));
            List<FamilySymbol> listFamilySymbol1 = new List<FamilySymbol>();
            // Lifting points of all slabs in slab order, each slab's points forming one contiguous
            // run, so a point's index is enough to find its slab through listInt33.
            List<XYZ> listXYZ16 = new List<XYZ>();
       
            List<double> listDouble32 = new List<double>();
            List<double> listDouble33 = new List<double>();
            // Beside listDouble33, one entry per slab: its id, its point and the index of its
            // first lifting point in listXYZ16. banOf gives each placed symbol and tick its slab.
            List<ElementId> listBan33 = new List<ElementId>();
            List<XYZ> listXYZ33 = new List<XYZ>();
            List<int> listInt33 = new List<int>();
            Dictionary<ElementId, int> banOf = new Dictionary<ElementId, int>();

            // Holds only symbols whose placement committed; failed placements are rolled back and
            // never reach this list or banOf.
            List<ElementId> listELementIdz = new List<ElementId>();
            // These hold the values of the slab being processed and are overwritten on each pass
            // of the first slab loop.
            XYZ point_w = new XYZ();
            double width = 0;
            double count1 = 0;
            double n4 = 0;
            string vcou = null;
            Selection sel = uidoc1.Selection;
            // The ids are read once and reused by every later loop, including ids deleted in the
            // meantime. GetElement returns null for those, and the try blocks around the loop
            // bodies skip them.
            ICollection<ElementId> selectedIds = sel.GetElementIds();
            // Removes selected dimensions named like the dimension type used further down, before
            // the new ones are made.
            ShanChu(doc, selectedIds, "WW-集中标注");
            List<ElementId> wwfanwei = new List<ElementId>();
            // Collects the matching detail lines first and deletes them after the loop, so the
            // selection is never changed while it is being walked.
            using (Transaction tran = new Transaction(doc, "删除指"))
            {
                tran.Start();
                foreach (ElementId Id in selectedIds)
                {
                    try
                    {
                        // Elements that are not detail lines cast to null, and the parameter
                        // lookup then throws into the empty catch, so they are skipped.
                        DetailLine eleDis = doc.GetElement(Id) as DetailLine;
                        // AsDouble gives the length in Revit's internal feet, while AsValueString
                        // gives the text shown in the project's length format.
                        Parameter para = eleDis.LookupParameter("长度");
                        n4 = para.AsDouble();
                        vcou = para.AsValueString();
                        if (eleDis == null)
                        {
                            continue;
                        }
                        // && binds before ||, so there are two separate rules. A "细线" line is
                        // deleted when it is longer than 4.9213 ft (5 ft goes, 4 ft stays). A
                        // "WW_粗线" line is deleted only when its displayed length text is exactly
                        // "176", which depends on the project's unit settings.
                        if (eleDis.LineStyle.Name.ToString() == "细线" && n4 > 4.921259842519685 || (eleDis.LineStyle.Name.ToString() == "WW_粗线"&&vcou=="176"))
                        {
                            wwfanwei.Add(Id);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch { }
                }
                foreach (ElementId Id in wwfanwei)
                {
                    doc.Delete(Id);
                }
                tran.Commit();
            }

                    

            // 获取当前工程下所有尺寸标注类型

            FilteredElementCollector dimTypeCollector1 = new FilteredElementCollector(doc);
            dimTypeCollector1.OfClass(typeof(Autodesk.Revit.DB.DimensionType));
            List<Autodesk.Revit.DB.DimensionType> dimTypes1 = new List<Autodesk.Revit.DB.DimensionType>();
            List<ElementId> lineIdList6 = new List<ElementId>();
            List<ElementId> lineIdList7 = new List<ElementId>();
            List<ElementId> lineIdList8 = new List<ElementId>();
            ElementId newDim1=null;



            try
            {
                // Every detail component type with this exact name is kept, but only the first is
                // ever used for placement.
                foreach (FamilySymbol fs in collector1)
                {
                    if (fs.Name.ToString() == "WW_TagBan吊点")
                    {
                        FamilySymbol fs1 = fs;
                        listFamilySymbol1.Add(fs1);
                    }
                }
                // Dimension types are matched by exact name, and the first match is used for all
                // three dimensions.
                foreach (Autodesk.Revit.DB.DimensionType dimType in dimTypeCollector1)
                {
                    // If no dimension type has this name, dimTypes1 stays empty. The First call
                    // when the first dimension is created then throws, and the outer catch ends
                    // the command as Failed.
                    if (dimType.Name.ToString() == "WW-集中标注")
                        {
                            dimTypes1.Add(dimType);
                        }
                }

     
                // Gathers the lifting symbols already present in the selection so that the new set
                // replaces them rather than adding to them.
                List<ElementId> shanchu3 = new List<ElementId>();
                foreach (ElementId id in selectedIds)
                {
                    FamilyInstance familyInstance15e = doc.GetElement(id) as FamilyInstance;
                    try
                    {
                        // Non-family-instance elements and deleted ids make familyInstance15e
                        // null; the access throws and the catch skips them.
                        if (familyInstance15e.Name.ToString() == "WW_TagBan吊点")
                        {
                            ElementId id10 = familyInstance15e.Id;

                            shanchu3.Add(id10);
                            LocationPoint line16 = familyInstance15e.Location as LocationPoint;
                            double rotation11 = line16.Rotation;
                            listDouble32.Add(rotation11);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch { }

                }
                // Each old symbol is deleted in its own transaction.
                foreach (ElementId Id in shanchu3)
                {
                    using (Transaction tran = new Transaction(doc, "事务名称"))
                    {
                        tran.Start();
                        doc.Delete(Id);
                        tran.Commit();

                    }
                }




                   
                // First slab pass: records each slab in the parallel lists and computes its
                // lifting points in the slab's unrotated local frame.
                foreach (ElementId id in selectedIds)
                {
                    FamilyInstance familyInstance15 = doc.GetElement(id) as FamilyInstance;
                    try
                    {
                        // Only instances of the family "预制板" are handled. Other elements either
                        // fail this test or throw on the Symbol access and are skipped by the
                        // catch.
                        if (familyInstance15.Symbol.Family.Name.ToString() == "预制板")
                        {
                            // The span is measured along local X from the location point. The
                            // value read at 164 is a Y offset in from each long edge, and the one
                            // read at 167 is the slab's extent along Y, all in feet.
                            Parameter parameter18 = familyInstance15.Symbol.LookupParameter("实际板跨");
                            double width1 = parameter18.AsDouble();
                            width = width1;
                            LocationPoint line14 = familyInstance15.Location as LocationPoint;
                            XYZ point16 = line14.Point;
                            point_w = point16;
                            Parameter parameter19 = familyInstance15.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double height1 = parameter19.AsDouble();
                            count1 = height1;
                            Parameter parameter1a = familyInstance15.Symbol.LookupParameter("实际板宽");
                            double n1 = parameter1a.AsDouble();
                            ElementId id3 = familyInstance15.Id;
                            shanchu3.Add(id3);
                            LocationPoint line = familyInstance15.Location as LocationPoint;
                            double b1 = line.Rotation;
                            // Converts the rotation from radians to degrees; the degrees are
                            // converted back when rotating, and the text-note step reads them to
                            // choose a direction.
                            double c1 = b1 * 57.29577952;
                            // The four parallel appends happen together and cannot throw, so the
                            // lists stay aligned even when a later lookup in this slab fails after
                            // some points are added. listInt33 stores the index its first lifting
                            // point will get.
                            listDouble33.Add(c1);
                            listBan33.Add(id3);
                            listXYZ33.Add(point_w);
                            listInt33.Add(listXYZ16.Count);

                            // Spans under 9.8425 ft get two columns of points, each 1.9685 ft in
                            // from an end. For a span of 8 ft that gives X+1.9685 and X+6.0315.
                            // With a width of 4 ft and an offset of 0.5 ft the rows sit at Y+0.5
                            // and Y+3.5, so four points in all.
                            if (width < 9.84251968503937)
                            {
                                XYZ p1 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + count1, point_w.Z);
                                listXYZ16.Add(p1);
                                XYZ p2 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + n1 - count1, point_w.Z);
                                listXYZ16.Add(p2);
                                XYZ p3 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + count1, point_w.Z);
                                listXYZ16.Add(p3);
                                XYZ p4 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + n1 - count1, point_w.Z);
                                listXYZ16.Add(p4);
                           
                                Parameter paracoun1 = familyInstance15.Symbol.LookupParameter("桁架钢筋数");
                                // The count is compared as displayed text. "5" adds a middle row
                                // at half the width, giving six points; otherwise the continue
                                // ends the iteration, which is already at its end.
                                if (paracoun1.AsValueString() == "5")
                                { XYZ p5 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + n1 / 2, point_w.Z);
                                  listXYZ16.Add(p5);
                                  XYZ p6 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + n1 / 2, point_w.Z);
                                  listXYZ16.Add(p6);
                                }
                                else { continue; }



                                 }
                            else
                            {
                                // Longer spans get a third column at midspan. For 12 ft the
                                // columns fall at X+1.9685, X+6 and X+10.0315, giving six points,
                                // or nine with the middle row when the count is "5".
                                XYZ p1 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + count1, point_w.Z);
                                listXYZ16.Add(p1);
                                XYZ p2 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + n1 - count1, point_w.Z);
                                listXYZ16.Add(p2);
                                XYZ p3 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + count1, point_w.Z);
                                listXYZ16.Add(p3);
                                XYZ p4 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + n1 - count1, point_w.Z);
                                listXYZ16.Add(p4);
                                XYZ p5 = new XYZ(point_w.X + width / 2, point_w.Y + count1, point_w.Z);
                                listXYZ16.Add(p5);
                                XYZ p6 = new XYZ(point_w.X + width / 2, point_w.Y + n1 - count1, point_w.Z);
                                listXYZ16.Add(p6);
                                Parameter paracoun = familyInstance15.Symbol.LookupParameter("桁架钢筋数");
                                if (paracoun.AsValueString() == "5")
                                {
                                    XYZ p7 = new XYZ(point_w.X + 1.9685039370078738, point_w.Y + n1 / 2, point_w.Z);
                                    listXYZ16.Add(p7);
                                    XYZ p8 = new XYZ(point_w.X + width - 1.9685039370078738, point_w.Y + n1 / 2, point_w.Z);
                                    listXYZ16.Add(p8);
                                    XYZ p9 = new XYZ(point_w.X + width / 2, point_w.Y + n1 / 2, point_w.Z);
                                    listXYZ16.Add(p9);
                                }
                                else { continue; }
                            }
                            }
                        else
                        {
                            continue;
                        }
                    }
                    catch { }



                }
                // index16 counts every lifting point, whether or not its placement succeeds, so it
                // always matches the point's position in listXYZ16.
                int index16 = 0;
                foreach (XYZ Point in listXYZ16)
                {
                    // Finds the slab owning this point as the last slab whose start index is not
                    // past it. For example, with starts [0, 4], point 3 maps to slab 0 and point 5
                    // maps to slab 1. The lambda runs inside FindLastIndex, before the increment.
                    int ban16 = listInt33.FindLastIndex(o => o <= index16);
                    index16++;
                    using (Transaction tran = new Transaction(doc, @"xxx"))
                    {
                        try
                        {
                            tran.Start();
                            // If no type named "WW_TagBan吊点" exists, First throws. The catch rolls
                            // this transaction back and the loop goes on, so no symbols appear but
                            // the command continues.
                            FamilySymbol fs = listFamilySymbol1.First();
                            // A type that has never been placed must be activated first.
                            if (!fs.IsActive)
                            {
                                fs.Activate();
                            }
                            // This overload places a view-specific instance in view v at the
                            // unrotated local point.
                            FamilyInstance mainAnnotationtag = doc.Create.NewFamilyInstance(Point, fs, v);
                            listELementIdz.Add(mainAnnotationtag.Id);
                            // Links the new symbol to its slab index so the rotation loop can find
                            // that slab's point and angle.
                            banOf[mainAnnotationtag.Id] = ban16;

                            tran.Commit();
                        }
                        catch
                        {
                            // Only a started transaction can be rolled back; a failure before
                            // Start leaves nothing to undo.
                            if (tran.GetStatus() == TransactionStatus.Started)
                            {
                                tran.RollBack();
                            }
                        }




                    }
                }



                // Every placed symbol is rotated about a vertical axis through its own slab's point
                // by that slab's angle.
                foreach (ElementId id in listELementIdz)
                {
                    // Each symbol is turned in its own transaction. Rotating about the slab point
                    // carries the symbol's local offset round with the slab, so the points end up
                    // where they belong on a rotated slab.
                    FamilyInstance familyInstance16 = doc.GetElement(id) as FamilyInstance;
                    LocationPoint line17 = familyInstance16.Location as LocationPoint;
                    XYZ p11 = XYZ.Zero;
                    XYZ p12 =XYZ.Zero;
                    double rotation12 = listDouble33[banOf[id]];
            
   
                    p11 = listXYZ33[banOf[id]];
                    // The axis only needs to be vertical and of nonzero length, so its height of 2
                    // ft has no other effect.
                    p12 = new XYZ(p11.X, p11.Y, p11.Z + 2);
                    Line axis1 = Line.CreateBound(p11, p12);
                    using (Transaction tran = new Transaction(doc, @"trans"))
                    {
                        tran.Start();
                        // Degrees are turned back into radians here for Rotate.
                        line17.Rotate(axis1, rotation12 / 57.29577952);
                        tran.Commit();
                    }
                }







                // Second slab pass: draws tick lines in the unrotated frame and fills three lists
                // that each become one dimension.
                foreach (ElementId id in selectedIds)
                {
                    FamilyInstance familyInstance51 = doc.GetElement(id) as FamilyInstance;
                    try
                    {
                        if (familyInstance51.Symbol.Family.Name.ToString() == "预制板")
                        {
                            Parameter parameter51 = familyInstance51.Symbol.LookupParameter("实际板跨");
                            double sjbk = parameter51.AsDouble();
                            LocationPoint locationPoint51 = familyInstance51.Location as LocationPoint;
                            XYZ point51 = locationPoint51.Point;

                            Parameter parameter52 = familyInstance51.Symbol.LookupParameter("第一根桁架的位置距离上");
                            double gjlj = parameter52.AsDouble();
                            Parameter parameter53 = familyInstance51.Symbol.LookupParameter("实际板宽");
                            double sjbkuan = parameter53.AsDouble();
                            // The slab type, read as displayed text, picks the parameters for c2
                            // and c3 (how far beyond the left and right ends the X ticks reach)
                            // and for d3 and d2 (how far below the bottom edge and above the top
                            // edge the Y ticks reach).
                            Parameter parameter54 = familyInstance51.Symbol.LookupParameter("板类型");
                            string bt1 = parameter54.AsValueString();
                            double c2 = 0;
                            double c3 = 0;
                            double d2 = 0;
                            double d3 = 0;
                            if (bt1 == "0")
                            {
                                // Each matching slab shows a blocking dialog with its type before
                                // its values are read.
                                TaskDialog.Show("aa", "这里是0");
                                Parameter parameter55 = familyInstance51.Symbol.LookupParameter("2#单向板参数l1");
                                c2 = parameter55.AsDouble();
                                Parameter parameter56 = familyInstance51.Symbol.LookupParameter("2#单向板参数l2");
                                c3 = parameter56.AsDouble();
                                Parameter parameter57 = familyInstance51.Symbol.LookupParameter("单向板参数l1");
                                d2 = parameter57.AsDouble();
                                Parameter parameter58 = familyInstance51.Symbol.LookupParameter("单向板参数l2");
                                d3 = parameter58.AsDouble();
                            }
                            else if (bt1 == "1")
                            {
                                TaskDialog.Show("aa", "这里是1");
                                Parameter parameter55 = familyInstance51.Symbol.LookupParameter("2#单向板参数l1");
                                c2 = parameter55.AsDouble();
                                Parameter parameter56 = familyInstance51.Symbol.LookupParameter("2#单向板参数l2");
                                c3 = parameter56.AsDouble();
                                Parameter parameter57 = familyInstance51.Symbol.LookupParameter("δ1");
                                // For this type, d2 is the δ1 value plus a fixed 0.9514 ft; the
                                // other branches add the same amount wherever they read a δ
                                // parameter.
                                d2 = parameter57.AsDouble()+0.9514435695538057;
                                Parameter parameter58 = familyInstance51.Symbol.LookupParameter("双向边板参数l2");
                                d3 = parameter58.AsDouble();
                            }
                            else if (bt1 == "2")
                            {
                                TaskDialog.Show("aa", "这里是2");
                                Parameter parameter55 = familyInstance51.Symbol.LookupParameter("2#单向板参数l1");
                                c2 = parameter55.AsDouble();
                                Parameter parameter56 = familyInstance51.Symbol.LookupParameter("2#单向板参数l2");
                                c3 = parameter56.AsDouble();
                                Parameter parameter57 = familyInstance51.Symbol.LookupParameter("δ2");
                                d3 = parameter57.AsDouble()+0.9514435695538057;
                                Parameter parameter58 = familyInstance51.Symbol.LookupParameter("双向边板参数l1");
                                d2 = parameter58.AsDouble();
                            }
                            else if (bt1 == "3")
                            {
                                TaskDialog.Show("aa", "这里是3");
                                Parameter parameter55 = familyInstance51.Symbol.LookupParameter("2#单向板参数l1");
                                c2 = parameter55.AsDouble();
                                Parameter parameter56 = familyInstance51.Symbol.LookupParameter("2#单向板参数l2");
                                c3 = parameter56.AsDouble();
                                Parameter parameter57 = familyInstance51.Symbol.LookupParameter("δ1");
                                d2 = parameter57.AsDouble()+0.9514435695538057;
                                Parameter parameter58 = familyInstance51.Symbol.LookupParameter("δ2");
                                d3 = parameter58.AsDouble()+0.9514435695538057;

                            }
                            else if (bt1 == "4")
                            {
                                TaskDialog.Show("aa", "这里是4");
                                Parameter parameter55 = familyInstance51.Symbol.LookupParameter("2#单向板参数l1");
                                c2 = parameter55.AsDouble();
                                Parameter parameter56 = familyInstance51.Symbol.LookupParameter("2#单向板参数l2");
                                c3 = parameter56.AsDouble();
                                Parameter parameter57 = familyInstance51.Symbol.LookupParameter("单向板参数l1");
                                d2 = parameter57.AsDouble();
                                Parameter parameter58 = familyInstance51.Symbol.LookupParameter("单向板参数l2");
                                d3 = parameter58.AsDouble();
                            }
                            else
                            {
                                // Slabs whose type text is not "0" to "4" get no ticks and no
                                // banOf entries, and the loop moves on.
                                continue;
                            }

                            LocationPoint line30 = familyInstance51.Location as LocationPoint;
                            Double rotation42 = line30.Rotation;
                            double angle = rotation42 * 57.29577952;

                            // These ticks (for lineIdList7) run in -X just left of the slab's left
                            // end. They sit at Y offsets 0, sjbkuan, sjbkuan+d2 and -d3, so their
                            // dimension measures along the slab's Y direction.
                            XYZ pl1 = new XYZ(point51.X - 0.00984251968503937, point51.Y, point51.Z);
                            XYZ pl2 = new XYZ(point51.X - 0.016404199475065617, point51.Y, point51.Z);
                            XYZ pl3 = new XYZ(point51.X - 0.00984251968503937, point51.Y + sjbkuan, point51.Z);
                            XYZ pl4 = new XYZ(point51.X - 0.016404199475065617, point51.Y + sjbkuan, point51.Z);
                            XYZ pl7 = new XYZ();
                            XYZ pl8 = new XYZ();
                            pl7 = new XYZ(point51.X - 0.00984251968503937, point51.Y + sjbkuan + d2, point51.Z);
                            pl8 = new XYZ(point51.X - 0.016404199475065617, point51.Y + sjbkuan + d2, point51.Z);
                            XYZ pl11 = new XYZ();
                            XYZ pl12 = new XYZ();
                            pl11 = new XYZ(point51.X - 0.00984251968503937,point51.Y - d3, point51.Z);
                            pl12 = new XYZ(point51.X - 0.016404199475065617,point51.Y -  d3, point51.Z);
                            // These ticks (for lineIdList8) run in -Y just below the bottom edge.
                            // They sit at X offsets 0, sjbk, sjbk+c3 and -c2, so their dimension
                            // measures along the slab's X direction.
                            XYZ pl5 = new  XYZ(point51.X, point51.Y - 0.00984251968503937, point51.Z);
                            XYZ pl6 =new XYZ(point51.X, point51.Y - 0.016404199475065617, point51.Z);
                            XYZ pl9 =new XYZ(point51.X + sjbk, point51.Y - 0.00984251968503937, point51.Z);
                            XYZ pl10 = new XYZ(point51.X + sjbk, point51.Y - 0.016404199475065617, point51.Z);
                            XYZ pl13 = new XYZ(point51.X + sjbk + c3, point51.Y - 0.00984251968503937, point51.Z);
                            XYZ pl14 = new XYZ(point51.X + sjbk + c3, point51.Y - 0.016404199475065617, point51.Z);
                            XYZ pl15 = new XYZ(point51.X - c2, point51.Y - 0.00984251968503937, point51.Z);
                            XYZ pl16 = new XYZ(point51.X - c2, point51.Y - 0.016404199475065617, point51.Z);

                   
                              
                            // All eight ticks of this slab are created in one transaction.
                            using (Transaction tran = new Transaction(doc, @"trans2"))
                            {
                        

                                tran.Start();
                                Line line32 = Line.CreateBound(pl1, pl2);
                                Line line33 = Line.CreateBound(pl3, pl4);
                                Line line34 = Line.CreateBound(pl5, pl6);
                                Line line35 = Line.CreateBound(pl9, pl10);

                                Line line36 = Line.CreateBound(pl7, pl8);
                                Line line37 = Line.CreateBound(pl11, pl12);
                                Line line38 = Line.CreateBound(pl13, pl14);
                                Line line39 = Line.CreateBound(pl15, pl16);

                                DetailCurve detailCurve = doc.Create.NewDetailCurve(doc.ActiveView, line32);
                                DetailCurve detailCurve1 = doc.Create.NewDetailCurve(doc.ActiveView, line33);
                                DetailCurve detailCurve2 = doc.Create.NewDetailCurve(doc.ActiveView, line34);
                                DetailCurve detailCurve3 = doc.Create.NewDetailCurve(doc.ActiveView, line35);
                                DetailCurve detailCurve4 = doc.Create.NewDetailCurve(doc.ActiveView, line36);
                                DetailCurve detailCurve5 = doc.Create.NewDetailCurve(doc.ActiveView, line37);
                                DetailCurve detailCurve6 = doc.Create.NewDetailCurve(doc.ActiveView, line38);
                                DetailCurve detailCurve7 = doc.Create.NewDetailCurve(doc.ActiveView, line39);
                                // The append order sets the reference order and which ticks end
                                // the dimension line. Here lineIdList7 gets the ticks at Y 0,
                                // sjbkuan, -d3 and sjbkuan+d2, and lineIdList8 gets those at X 0,
                                // sjbk, -c2 and sjbk+c3.
                                lineIdList7.Add(detailCurve.Id);
                                lineIdList7.Add(detailCurve1.Id);
                                lineIdList7.Add(detailCurve5.Id);
                                lineIdList7.Add(detailCurve4.Id);     
                                lineIdList8.Add(detailCurve2.Id);
                                lineIdList8.Add(detailCurve3.Id);
                                lineIdList8.Add(detailCurve7.Id);
                                lineIdList8.Add(detailCurve6.Id);
                               








                                tran.Commit(); 
                                }





                            // The short/long branch below tests this slab's own span, width3, as
                            // the tick positions do.
                            double width3 = parameter51.AsDouble();

                            if (width3 < 9.84251968503937)
                            {
                                // Four ticks in +Y above the top edge: at both ends and at 1.9685
                                // ft in from each end.
                                XYZ ps1 = new XYZ(point51.X, point51.Y + sjbkuan, point51.Z);
                                XYZ ps2 = new XYZ(point51.X, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps3 = new XYZ(point51.X + width3 - 1.9685039370078738, point51.Y + sjbkuan, point51.Z);
                                XYZ ps4 = new XYZ(point51.X + width3 - 1.9685039370078738, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps5 = new XYZ(point51.X + 1.9685039370078738, point51.Y + sjbkuan, point51.Z);
                                XYZ ps6 = new XYZ(point51.X + 1.9685039370078738, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps7 = new XYZ(point51.X + width3, point51.Y + sjbkuan, point51.Z);
                                XYZ ps8 = new XYZ(point51.X + width3, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                         
                                using (Transaction tran = new Transaction(doc, @"trans"))
                                {
                                    tran.Start();
                                    Line line26 = Line.CreateBound(ps1, ps2);
                                    Line line27 = Line.CreateBound(ps3, ps4);
                                    Line line28 = Line.CreateBound(ps5, ps6);
                                    Line line29 = Line.CreateBound(ps7, ps8);
                             
                                    DetailCurve detailCurve7 = doc.Create.NewDetailCurve(doc.ActiveView, line26);
                                    DetailCurve detailCurve8 = doc.Create.NewDetailCurve(doc.ActiveView, line27);
                                    DetailCurve detailCurve9 = doc.Create.NewDetailCurve(doc.ActiveView, line28);
                                    DetailCurve detailCurve10 = doc.Create.NewDetailCurve(doc.ActiveView, line29);
                                    lineIdList6.Add(detailCurve7.Id);
                                    lineIdList6.Add(detailCurve8.Id);
                                    lineIdList6.Add(detailCurve9.Id);
                                    lineIdList6.Add(detailCurve10.Id);
                                    tran.Commit();
                                }
                            }
                            else
                            {
                                // Five ticks, adding one at midspan to match the third lifting
                                // column of long slabs.
                                XYZ ps1 = new XYZ(point51.X, point51.Y + sjbkuan, point51.Z);
                                XYZ ps2 = new XYZ(point51.X, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps3 = new XYZ(point51.X + width3 - 1.9685039370078738, point51.Y + sjbkuan, point51.Z);
                                XYZ ps4 = new XYZ(point51.X + width3 - 1.9685039370078738, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps5 = new XYZ(point51.X + width3 / 2, point51.Y + sjbkuan, point51.Z);
                                XYZ ps6 = new XYZ(point51.X + width3 / 2, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps7 = new XYZ(point51.X + 1.9685039370078738, point51.Y + sjbkuan, point51.Z);
                                XYZ ps8 = new XYZ(point51.X + 1.9685039370078738, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                XYZ ps9 = new XYZ(point51.X + width3, point51.Y + sjbkuan, point51.Z);
                                XYZ ps10 = new XYZ(point51.X + width3, point51.Y + sjbkuan + 0.016404199475065617, point51.Z);
                                using (Transaction tran = new Transaction(doc, @"trans"))
                                {
                                    tran.Start();
                                    Line line26 = Line.CreateBound(ps1, ps2);
                                    Line line27 = Line.CreateBound(ps3, ps4);
                                    Line line28 = Line.CreateBound(ps5, ps6);
                                    Line line29 = Line.CreateBound(ps7, ps8);
                                    Line line31 = Line.CreateBound(ps9, ps10);
                                    DetailCurve detailCurve7 = doc.Create.NewDetailCurve(doc.ActiveView, line26);
                                    DetailCurve detailCurve8 = doc.Create.NewDetailCurve(doc.ActiveView, line27);
                                    DetailCurve detailCurve9 = doc.Create.NewDetailCurve(doc.ActiveView, line28);
                                    DetailCurve detailCurve10 = doc.Create.NewDetailCurve(doc.ActiveView, line29);
                                    DetailCurve detailCurve11 = doc.Create.NewDetailCurve(doc.ActiveView, line31);
                                    lineIdList6.Add(detailCurve7.Id);
                                    lineIdList6.Add(detailCurve8.Id);
                                    lineIdList6.Add(detailCurve9.Id);
                                    lineIdList6.Add(detailCurve10.Id);
                                    lineIdList6.Add(detailCurve11.Id);
                                    tran.Commit();
                                }
                            }
                            // Gives every tick not yet in banOf this slab's index, so ticks of
                            // earlier slabs keep theirs. A slab missing from listBan33 because its
                            // first pass threw gets -1. The later list lookup with -1 then throws,
                            // and the command ends as Failed.
                            foreach (ElementId tick in lineIdList6.Concat(lineIdList7).Concat(lineIdList8).Where(o => !banOf.ContainsKey(o)).ToList())
                            {
                                banOf[tick] = listBan33.IndexOf(familyInstance51.Id);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    catch { }
                }
                // The three lists hold ticks from all slabs, so each of the three dimensions
                // strings together the ticks of every processed slab.
                ReferenceArray ra3 = new ReferenceArray();
                List<XYZ> XYZList3 = new List<XYZ>();
                Options opt2 = new Options();//创建option对象
                //选项配置，需要参考，如果为true，则类似Intersect选项，这些面被返回
                opt2.ComputeReferences = true;
                opt2.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                // Tick lines are drawn unrotated and then rotated about their slab's point by that
                // slab's angle, the same way the lifting symbols were. This keeps the dimension
                // references lined up with the symbols.
                foreach (ElementId id in lineIdList6)
                {
                 
                    using (Transaction tran54 = new Transaction(doc, "trans"))
                    {
                        tran54.Start();
                        DetailCurve detailLine54 = doc.GetElement(id) as DetailCurve;
                        XYZ XYZa = listXYZ33[banOf[id]];
                        // The axis height of 30 ft only makes the axis a vertical line of nonzero
                        // length.
                        XYZ XYZb = new XYZ(XYZa.X, XYZa.Y, XYZa.Z + 30);
                        Line line = Line.CreateBound(XYZa,XYZb);
                        double c = listDouble33[banOf[id]];
                       
                        ElementTransformUtils.RotateElement(doc, id, line, c/57.29577952);
                        tran54.Commit();
                    }
                }


   
                    // Same rotation as above for the ticks left of the slab, each about its own
                    // slab's point by its own slab's angle.
                    foreach (ElementId id in lineIdList7)
                    {
                        double dbe = listDouble33[banOf[id]];
                        using (Transaction tran = new Transaction(doc, "trans25"))
                        {
                            tran.Start();
                            DetailCurve detailLine512 = doc.GetElement(id) as DetailCurve;
                            XYZ XYZa2 = listXYZ33[banOf[id]];
                            XYZ XYZb = new XYZ(XYZa2.X, XYZa2.Y, XYZa2.Z+30);
                            Line line = Line.CreateBound(XYZa2, XYZb);
                            ElementTransformUtils.RotateElement(doc, id, line, dbe/57.29577952);
                            tran.Commit();
                        }
                    
                 }


                // Same rotation for the ticks below the bottom edge.
                foreach (ElementId id in lineIdList8)
                {
                    using (Transaction tran = new Transaction(doc, "trans3"))
                    {
                        tran.Start();
                        DetailCurve detailLine = doc.GetElement(id) as DetailCurve;
                        XYZ XYZa3 = listXYZ33[banOf[id]];
                        XYZ XYZb = new XYZ(XYZa3.X, XYZa3.Y, XYZa3.Z+30);
                        Line line = Line.CreateBound(XYZa3, XYZb);
                        double h = listDouble33[banOf[id]];
                        ElementTransformUtils.RotateElement(doc, id, line, h/57.29577952);
                        tran.Commit();

                    }
                }


                // Reads back each rotated tick's geometry to take its references after the
                // rotation.
                foreach (ElementId id in lineIdList6)
                {
                    DetailLine baogao3 = doc.GetElement(id) as DetailLine;
                    GeometryElement geoEle3 = baogao3.get_Geometry(opt2);
                    foreach (GeometryObject geoObj in geoEle3)
                    {
                        if (geoObj is Line)
                        {
                            Curve curve3 = geoObj as Curve;
                            // End 1 is the tick's outer end, away from the slab edge, so all
                            // references and recorded points lie on one line parallel to that
                            // edge.
                            Reference reference = curve3.GetEndPointReference(1);
                            ra3.Append(reference);
                            //获得线段端点
                            XYZ point31 = curve3.GetEndPoint(0);
                            XYZ point32 = curve3.GetEndPoint(1);
                            XYZList3.Add(point32);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // The dimension line runs from the end of the first tick to the end of the last
                // one. If the list is empty, First throws, and the outer catch ends the command
                // as Failed.
                XYZ pb1 = XYZList3.First();
                XYZ pb2 = XYZList3.Last();
                Line lineb = Line.CreateBound(pb1, pb2);
                XYZ directionb = lineb.Direction;
                Line linec = lineb.CreateOffset(-1, XYZ.BasisZ) as Line;

                using (Transaction tran = new Transaction(doc, "trans"))
                {
                    tran.Start();
                    // Throws if no "WW-集中标注" type exists, as the comment above the type search
                    // explains.
                    Autodesk.Revit.DB.DimensionType dimType2 = dimTypes1.First();
                    Dimension dim = doc.Create.NewDimension(doc.ActiveView, linec, ra3, dimType2);
                    newDim1 = dim.Id;
                    tran.Commit();

                }




                // Second dimension: the same steps over the ticks left of the slab. Its line runs
                // from the first tick's outer end (Y offset 0) to the last one's (Y offset
                // sjbkuan+d2).
                ReferenceArray ra4 = new ReferenceArray();
                List<XYZ> XYZList4 = new List<XYZ>();


                foreach (ElementId id in lineIdList7)
                {
                    DetailLine baogao3 = doc.GetElement(id) as DetailLine;
                    GeometryElement geoEle3 = baogao3.get_Geometry(opt2);
                    foreach (GeometryObject geoObj in geoEle3)
                    {
                        if (geoObj is Line)
                        {
                            Curve curve3 = geoObj as Curve;
                            Reference reference = curve3.GetEndPointReference(1);
                            ra4.Append(reference);
                            //获得线段端点
                            XYZ point31 = curve3.GetEndPoint(0);
                            XYZ point32 = curve3.GetEndPoint(1);
                            XYZList4.Add(point32);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // An empty lineIdList7 makes First throw here, ending the command as Failed.
                XYZ pb3 = XYZList4.First();
                XYZ pb4 = XYZList4.Last();
                Line lineb2 = Line.CreateBound(pb3, pb4);
                XYZ directionb2 = lineb2.Direction;
                Line linec2 = lineb2.CreateOffset(-1, XYZ.BasisZ) as Line;

                using (Transaction tran = new Transaction(doc, "trans"))
                {
                    tran.Start();
                    Autodesk.Revit.DB.DimensionType dimType2 = dimTypes1.First();
                    Dimension dim = doc.Create.NewDimension(doc.ActiveView, linec2, ra4, dimType2);
                    newDim1 = dim.Id;
                    tran.Commit();

                }


                // Third dimension over the ticks below the bottom edge. Its line runs from the
                // X-offset 0 tick to the sjbk+c3 tick.
                ReferenceArray ra10 = new ReferenceArray();
                List<XYZ> XYZList6 = new List<XYZ>();
                foreach (ElementId id in lineIdList8)
                {
                    DetailLine baogao5 = doc.GetElement(id) as DetailLine;
                    GeometryElement geoEle6 = baogao5.get_Geometry(opt2);
                    foreach (GeometryObject geoObj in geoEle6)
                    {
                        if (geoObj is Line)
                        {
                            Curve curve6 = geoObj as Curve;
                            Reference reference6 = curve6.GetEndPointReference(1);
                            ra10.Append(reference6);
                            //获得线段端点
                            XYZ point61 = curve6.GetEndPoint(0);
                            XYZ point62 = curve6.GetEndPoint(1);
                            XYZList6.Add(point62);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                XYZ pc1 = XYZList6.First();
                XYZ pc2 = XYZList6.Last();
                 Line linec5 = Line.CreateBound(pc1,pc2);
                XYZ directionc5 = linec5.Direction;
                // Offset 1.3 ft with the opposite sign to the other two dimension lines.
                Line linec6 = linec5.CreateOffset(1.3, XYZ.BasisZ) as Line ;
                using (Transaction tran = new Transaction(doc, "trans"))
                {
                    tran.Start();
                    Autodesk.Revit.DB.DimensionType dimTyped = dimTypes1.First();
                    Dimension dim6 = doc.Create.NewDimension(doc.ActiveView, linec6, ra10, dimTyped);
                    newDim1 = dim6.Id;
                    tran.Commit();

                }
                List<ElementId> textw2 = new List<ElementId>();
                XYZ const1 = new XYZ();
                // Finds the selected title note with the exact text "板模板图" and computes a position
                // shifted 0.8 ft from its current one.
                foreach (ElementId id in selectedIds)
                {
                    TextNote detailLine3 = doc.GetElement(id) as TextNote;
                    if (detailLine3 == null)
                    {
                        continue;
                    }

                    if (detailLine3.Text == "板模板图")
                    {
                        textw2.Add(detailLine3.Id);
                        XYZ coord1 = detailLine3.Coord;
                        // Only the first slab's angle decides the shift, whichever note is
                        // matched. If several notes match, each later one overwrites const1, while
                        // only the first gets moved.
                        double a131 = listDouble33.First();
                        
                        // Bands of ±1° around 90, 180 and 270 choose -X, -Y and +X. For example, a
                        // rotation of 1.5708 rad gives 90.0° and a shift of -0.8 ft in X. Every
                        // other angle, 0° included, shifts +0.8 ft in Y.
                        if (89 < a131 && a131 < 91)
                        {
                            XYZ coord3 = new XYZ(coord1.X - 0.8, coord1.Y, coord1.Z);
                            const1 = coord3;
                        }
                        else if (179 < a131 && a131 < 181)
                        {
                            XYZ coord3 = new XYZ(coord1.X, coord1.Y - 0.8, coord1.Z);
                            const1 = coord3;
                        }
                        else if (269 < a131 && a131 < 271)
                        {
                            XYZ coord3 = new XYZ(coord1.X + 0.8, coord1.Y, coord1.Z);
                            const1 = coord3;

                        }
                        else
                        {
                            XYZ coord3 = new XYZ(coord1.X, coord1.Y + 0.8, coord1.Z);
                            const1 = coord3;
                        }
                    }
                }
                using (Transaction tran = new Transaction(doc,"移动文字"))
                {
                    tran.Start();
                    // With no matching note selected, First throws, the outer catch returns Failed
                    // and the whole run is undone as described below, so the title note must be in
                    // the selection for any result to remain.
                    ElementId id = textw2.First();
                    TextElement Id = doc.GetElement(id) as TextElement;
                    Id.Coord = const1;
                    tran.Commit();

                }
            }
            catch (Exception ex)
            {
                // Revit undoes every transaction of a failed command, so no half-finished
                // drawing is left.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

            



            // Reached only when nothing escaped the main try. Failures already swallowed inside
            // it, such as symbols that could not be placed or slabs that were skipped, still give
            // Succeeded.
            return Autodesk.Revit.UI.Result.Succeeded;
        }



        /// <summary>
        /// Deletes every element of Id that is a Dimension whose Name equals name, all in one
        /// transaction. It collects the matches first and deletes them afterwards, so the
        /// collection is not changed while it is being walked. Ids that are not dimensions are left
        /// alone, and an empty collection still starts and commits a transaction with no changes.
        /// </summary>
        public void ShanChu(Document doc, ICollection<ElementId> Id, string name)

        {


            string gh = name;
            ICollection<ElementId> selectedIds = Id;
            List<ElementId> Zz1 = new List<ElementId>();
            using (Transaction tran = new Transaction(doc, "删除指定标注"))
            {
                tran.Start();
                foreach (ElementId id in selectedIds)
                {
                    // The cast gives null for any element that is not a dimension, and the empty
                    // branch below skips it.
                    Dimension eleDis = doc.GetElement(id) as Dimension;
                    if (eleDis == null)
                    {

                    }
                    else
                    {
                        if (eleDis.Name.ToString() == gh)
                        {
                            Zz1.Add(id);                    
                        }
                        else
                        {

                            continue;

                        }
                    
                    }




                }
                // Duplicate ids in the input would be listed twice in Zz1; the deletion loop
                // processes each entry.
                foreach (ElementId id in Zz1)
                {
                    doc.Delete(id);
                }
                tran.Commit();
            }





        }





    }
}
