// A stand-in for Revit's API, not Revit: points, lines and the box solids that the model gives
// its elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() : this(0, 0, 0) { }

        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero { get; } = new XYZ(0, 0, 0);
        public static XYZ BasisX { get; } = new XYZ(1, 0, 0);
        public static XYZ BasisY { get; } = new XYZ(0, 1, 0);
        public static XYZ BasisZ { get; } = new XYZ(0, 0, 1);

        internal XYZ Add(XYZ o) => new XYZ(X + o.X, Y + o.Y, Z + o.Z);
        internal XYZ Subtract(XYZ o) => new XYZ(X - o.X, Y - o.Y, Z - o.Z);
        internal XYZ Multiply(double d) => new XYZ(X * d, Y * d, Z * d);
        internal double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
        internal XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
        internal double GetLength() => Math.Sqrt(DotProduct(this));
        internal XYZ Normalize()
        {
            double length = GetLength();
            return new XYZ(X / length, Y / length, Z / length);
        }

        /// <summary>Turns the point by angle radians about the axis through origin along dir (right hand).</summary>
        internal XYZ Rotate(XYZ origin, XYZ dir, double angle)
        {
            XYZ k = dir.Normalize();
            XYZ v = Subtract(origin);
            double c = Math.Cos(angle), s = Math.Sin(angle);
            XYZ r = v.Multiply(c).Add(k.CrossProduct(v).Multiply(s)).Add(k.Multiply(k.DotProduct(v) * (1 - c)));
            return origin.Add(r);
        }

        internal static XYZ Parse(string s)
        {
            double[] d = s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(d[0], d[1], d[2]);
        }

        /// <summary>
        /// Gives the three coordinates separated by spaces in round-trip form, while Revit's XYZ
        /// writes them in parentheses with commas, so text built from this differs from what Revit
        /// prints.
        /// </summary>
        public override string ToString() =>
            string.Join(" ", new[] { X, Y, Z }.Select(d => d.ToString("R", CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Revit's enum also has Undefined, Coarse and Medium, and Fine is not its zero value there;
    /// here Fine is the only member and is zero, so a new Options already reads Fine.
    /// </summary>
    public enum ViewDetailLevel { Fine }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }

    /// <summary>A reference to a point of an element, as geometry with ComputeReferences gives it.</summary>
    public class Reference
    {
        internal Reference(ElementId elementId, XYZ point) { ElementId = elementId; Point = point; }

        internal ElementId ElementId { get; }
        internal XYZ Point { get; }
    }

    public class ReferenceArray : IEnumerable<Reference>
    {
        readonly List<Reference> items = new List<Reference>();

        public void Append(Reference reference) => items.Add(reference);

        public IEnumerator<Reference> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class GeometryObject { }

    /// <summary>Only an alias in the add-in names it.</summary>
    public class Point : GeometryObject { }

    /// <summary>Only an alias in the add-in names it.</summary>
    public class DrawingControl { }

    public abstract class Curve : GeometryObject
    {
        internal XYZ Start, End;
        internal ElementId ReferenceOwner;

        public XYZ GetEndPoint(int index) => index == 0 ? Start : End;

        /// <summary>Null unless the curve came from geometry read with ComputeReferences.</summary>
        public Reference GetEndPointReference(int index) =>
            ReferenceOwner == null ? null : new Reference(ReferenceOwner, GetEndPoint(index));

        public abstract Curve CreateOffset(double offsetDist, XYZ referenceVector);
    }

    public class Line : Curve
    {
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            // Revit refuses any line shorter than its short curve tolerance, a small fraction of
            // an inch, but this stub refuses only end points under 1e-9 apart, so it accepts short
            // lines Revit would reject.
            if (endpoint1.Subtract(endpoint2).GetLength() < 1e-9)
                throw new ArgumentException("The two end points of a line are too close together.");
            return new Line { Start = endpoint1, End = endpoint2 };
        }

        public XYZ Direction => End.Subtract(Start).Normalize();

        internal double Length => End.Subtract(Start).GetLength();

        /// <summary>The distance from the point to the nearest point of the bounded line.</summary>
        public double Distance(XYZ point)
        {
            XYZ d = End.Subtract(Start);
            double t = Math.Max(0, Math.Min(1, point.Subtract(Start).DotProduct(d) / d.DotProduct(d)));
            return point.Subtract(Start.Add(d.Multiply(t))).GetLength();
        }

        /// <summary>Every point moves by offsetDist along the unit of Direction x referenceVector.</summary>
        public override Curve CreateOffset(double offsetDist, XYZ referenceVector)
        {
            XYZ n = Direction.CrossProduct(referenceVector);
            if (n.GetLength() < 1e-9)
                throw new ArgumentException("The reference vector is parallel to the curve.");
            XYZ move = n.Normalize().Multiply(offsetDist);
            return new Line { Start = Start.Add(move), End = End.Add(move) };
        }

        internal Line Copy(ElementId referenceOwner) =>
            new Line { Start = Start, End = End, ReferenceOwner = referenceOwner };

        internal Line Rotate(XYZ origin, XYZ dir, double angle) =>
            new Line { Start = Start.Rotate(origin, dir, angle), End = End.Rotate(origin, dir, angle) };
    }

    public class Edge
    {
        readonly Curve curve;
        internal Edge(Curve curve) { this.curve = curve; }
        public Curve AsCurve() => curve;
    }

    public class EdgeArray : List<Edge> { }

    public class Face
    {
        internal Face(double area) { Area = area; }
        public double Area { get; }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(XYZ normal, XYZ origin, double area) : base(area) { FaceNormal = normal; Origin = origin; }
        public XYZ FaceNormal { get; }
        /// <summary>A point of the face's plane.</summary>
        internal XYZ Origin { get; }
    }

    public class FaceArray : List<Face> { }

    /// <summary>The box between two corners: 12 straight edges and 6 planar faces.</summary>
    public class Solid : GeometryObject
    {
        internal Solid(XYZ min, XYZ max, ElementId referenceOwner)
        {
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            XYZ[] c = new XYZ[8];
            for (int i = 0; i < 8; i++)
                c[i] = new XYZ((i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z);
            Edges = new EdgeArray();
            foreach (int[] e in new[] { new[] { 0, 1 }, new[] { 1, 3 }, new[] { 3, 2 }, new[] { 2, 0 }, new[] { 4, 5 }, new[] { 5, 7 },
                new[] { 7, 6 }, new[] { 6, 4 }, new[] { 0, 4 }, new[] { 1, 5 }, new[] { 3, 7 }, new[] { 2, 6 } })
                Edges.Add(new Edge(Line.CreateBound(c[e[0]], c[e[1]]).Copy(referenceOwner)));
            Faces = new FaceArray
            {
                new PlanarFace(XYZ.BasisZ, max, dx * dy), new PlanarFace(new XYZ(0, 0, -1), min, dx * dy),
                new PlanarFace(XYZ.BasisX, max, dy * dz), new PlanarFace(new XYZ(-1, 0, 0), min, dy * dz),
                new PlanarFace(new XYZ(0, 1, 0), max, dx * dz), new PlanarFace(new XYZ(0, -1, 0), min, dx * dz),
            };
        }

        public EdgeArray Edges { get; }
        public FaceArray Faces { get; }
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        readonly List<GeometryObject> objects;
        internal GeometryElement(params GeometryObject[] objects) { this.objects = objects.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        internal GeometryInstance(GeometryElement symbolGeometry) { SymbolGeometry = symbolGeometry; }
        public GeometryElement SymbolGeometry { get; }
    }
}
