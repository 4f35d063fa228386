// A stand-in for Revit's API, not Revit: the elements of a model and how each is kept in the
// model file (one XML element named after its class, its fields as attributes, Parameter children).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Only these categories exist here, and their numbers are not Revit's, whose categories are
    /// large negative values, so casting an integer to a category does not match Revit.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_DetailComponents,
        OST_GenericModel,
        OST_IOSDetailGroups,
        OST_Lines,
        OST_Sheets,
        OST_StructuralFraming,
        OST_StructuralFramingTags,
        OST_TextNotes,
    }

    public class ElementSet { }

    public class Element
    {
        internal List<Parameter> parameters = new List<Parameter>();
        internal string name;
        internal BuiltInCategory category;
        internal ElementId ownerViewId = ElementId.InvalidElementId;

        internal Element() { category = DefaultCategory; }

        internal Document Document { get; set; }

        public ElementId Id { get; internal set; }

        public virtual string Name => name;

        internal virtual BuiltInCategory Category => category;

        internal virtual BuiltInCategory DefaultCategory => BuiltInCategory.INVALID;

        public virtual Location Location => null;

        /// <summary>The group that holds the element, else InvalidElementId.</summary>
        public ElementId GroupId =>
            Document?.Elements.OfType<Group>().FirstOrDefault(g => g.memberIds.Contains(Id))?.Id ?? ElementId.InvalidElementId;

        /// <summary>The element's own parameter of that name, or null.</summary>
        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Name == name);

        /// <summary>
        /// Every BuiltInParameter but SHEET_NAME is looked up under the name 图纸编号 here, unlike
        /// Revit, where each built-in parameter is a parameter of its own.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            LookupParameter(parameterId == BuiltInParameter.SHEET_NAME ? "图纸名称" : "图纸编号");

        /// <summary>
        /// An element without geometry gives an empty GeometryElement here, where Revit gives null.
        /// </summary>
        public virtual GeometryElement get_Geometry(Options options) => new GeometryElement();

        internal void Modify() => Document?.Modifying();

        internal T Get<T>(ElementId id) where T : Element => Document?.GetElement(id) as T;

        internal virtual void Read(XElement x)
        {
            name = (string)x.Attribute("Name");
            category = x.Attribute("Category") is XAttribute c ? (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), c.Value) : DefaultCategory;
            ownerViewId = ReadId(x, "OwnerView");
            parameters = x.Elements("Parameter").Select(p => Parameter.Read(this, p)).ToList();
        }

        internal virtual void Write(XElement x)
        {
            if (name != null) x.SetAttributeValue("Name", name);
            if (category != DefaultCategory) x.SetAttributeValue("Category", category);
            WriteId(x, "OwnerView", ownerViewId);
            x.Add(parameters.Select(p => p.Write()));
        }

        internal void SetParameter(string name, object value)
        {
            Parameter p = LookupParameter(name);
            if (p == null)
                parameters.Add(new Parameter(this, name, value.GetType(), value));
            else
                p.Value = value;
        }

        internal static ElementId ReadId(XElement x, string attribute) =>
            x.Attribute(attribute) is XAttribute a ? new ElementId(int.Parse(a.Value, CultureInfo.InvariantCulture)) : ElementId.InvalidElementId;

        internal static void WriteId(XElement x, string attribute, ElementId id)
        {
            if (id != null && !id.Equals(ElementId.InvalidElementId)) x.SetAttributeValue(attribute, id);
        }

        internal static List<ElementId> ReadIds(XElement x, string attribute) =>
            ((string)x.Attribute(attribute) ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => new ElementId(int.Parse(s, CultureInfo.InvariantCulture))).ToList();

        internal static void WriteIds(XElement x, string attribute, List<ElementId> ids)
        {
            if (ids.Count > 0) x.SetAttributeValue(attribute, string.Join(" ", ids));
        }

        internal static XYZ ReadXYZ(XElement x, string attribute) =>
            x.Attribute(attribute) is XAttribute a ? XYZ.Parse(a.Value) : null;
    }

    public class Location
    {
        internal Element Owner;
    }

    public class LocationPoint : Location
    {
        public XYZ Point { get; internal set; }

        /// <summary>In radians.</summary>
        public double Rotation { get; internal set; }

        /// <summary>Turns the point about the axis and adds the angle to Rotation.</summary>
        public bool Rotate(Line axis, double angle)
        {
            Owner?.Modify();
            Point = Point.Rotate(axis.GetEndPoint(0), axis.Direction, angle);
            Rotation += angle;
            // Always true here; Revit returns false when the rotation does not succeed.
            return true;
        }
    }

    public class LocationCurve : Location
    {
        public Curve Curve { get; internal set; }
    }

    public class Family : Element
    {
        internal Family() { }
    }

    public class ElementType : Element
    {
        internal ElementType() { }
    }

    public class FamilySymbol : ElementType
    {
        internal ElementId familyId = ElementId.InvalidElementId;
        internal bool active = true;

        internal FamilySymbol() { }

        /// <summary>False for a type that the model marks Active="false", until it is activated.</summary>
        public bool IsActive => active;

        public void Activate()
        {
            Modify();
            active = true;
        }

        public Family Family => Get<Family>(familyId);

        public string FamilyName => Family?.Name;

        internal override BuiltInCategory Category => Family?.Category ?? category;

        /// <summary>A new type of the same family with copies of this one's parameters.</summary>
        public ElementType Duplicate(string name)
        {
            Modify();
            if (Document.Elements.OfType<FamilySymbol>().Any(s => s.familyId.Equals(familyId) && s.Name == name))
                throw new ArgumentException("The family already has a type named " + name + ".");
            var copy = new FamilySymbol { name = name, category = category, familyId = familyId };
            copy.parameters = parameters.Select(p => p.CopyTo(copy)).ToList();
            return Document.Add(copy);
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            familyId = ReadId(x, "Family");
            active = (bool?)x.Attribute("Active") ?? true;
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "Family", familyId);
            if (!active) x.SetAttributeValue("Active", "false");
        }
    }

    public class FamilyInstance : Element
    {
        internal ElementId symbolId = ElementId.InvalidElementId;
        internal Location location;
        internal List<ElementId> subComponentIds = new List<ElementId>();
        internal XYZ boxMin, boxMax;

        internal FamilyInstance() { }

        public FamilySymbol Symbol
        {
            get => Get<FamilySymbol>(symbolId);
            set { Modify(); symbolId = value.Id; }
        }

        /// <summary>The name of its type.</summary>
        public override string Name => Symbol?.Name;

        internal override BuiltInCategory Category => Symbol?.Category ?? category;

        public override Location Location => location;

        public ICollection<ElementId> GetSubComponentIds() => new List<ElementId>(subComponentIds);

        /// <summary>A GeometryInstance whose symbol geometry holds the box that the model gives it.</summary>
        public override GeometryElement get_Geometry(Options options) => boxMin == null
            ? new GeometryElement()
            : new GeometryElement(new GeometryInstance(new GeometryElement(new Solid(boxMin, boxMax, null))));

        internal override void Read(XElement x)
        {
            base.Read(x);
            symbolId = ReadId(x, "Symbol");
            if (x.Attribute("Start") != null)
                location = new LocationCurve { Owner = this, Curve = Line.CreateBound(ReadXYZ(x, "Start"), ReadXYZ(x, "End")) };
            else
                location = new LocationPoint { Owner = this, Point = ReadXYZ(x, "Point") ?? XYZ.Zero, Rotation = (double?)x.Attribute("Rotation") ?? 0 };
            subComponentIds = ReadIds(x, "SubComponents");
            boxMin = ReadXYZ(x, "BoxMin");
            boxMax = ReadXYZ(x, "BoxMax");
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "Symbol", symbolId);
            if (location is LocationCurve lc)
            {
                x.SetAttributeValue("Start", lc.Curve.GetEndPoint(0));
                x.SetAttributeValue("End", lc.Curve.GetEndPoint(1));
            }
            else if (location is LocationPoint lp)
            {
                x.SetAttributeValue("Point", lp.Point);
                x.SetAttributeValue("Rotation", lp.Rotation.ToString("R", CultureInfo.InvariantCulture));
            }
            WriteIds(x, "SubComponents", subComponentIds);
            if (boxMin != null)
            {
                x.SetAttributeValue("BoxMin", boxMin);
                x.SetAttributeValue("BoxMax", boxMax);
            }
        }
    }

    public class FloorType : ElementType
    {
        internal FloorType() { }
    }

    public class Floor : Element
    {
        internal ElementId floorTypeId = ElementId.InvalidElementId;
        internal XYZ boxMin, boxMax;

        internal Floor() { }

        public FloorType FloorType => Get<FloorType>(floorTypeId);

        /// <summary>A solid: the box that the model gives the floor.</summary>
        public override GeometryElement get_Geometry(Options options) =>
            boxMin == null ? new GeometryElement() : new GeometryElement(new Solid(boxMin, boxMax, null));

        internal override void Read(XElement x)
        {
            base.Read(x);
            floorTypeId = ReadId(x, "FloorType");
            boxMin = ReadXYZ(x, "BoxMin");
            boxMax = ReadXYZ(x, "BoxMax");
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "FloorType", floorTypeId);
            if (boxMin != null)
            {
                x.SetAttributeValue("BoxMin", boxMin);
                x.SetAttributeValue("BoxMax", boxMax);
            }
        }
    }

    public class FillPattern
    {
        internal FillPattern(bool isSolidFill) { IsSolidFill = isSolidFill; }
        public bool IsSolidFill { get; }
    }

    public class FillPatternElement : Element
    {
        internal bool solid;

        internal FillPatternElement() { }

        public FillPattern GetFillPattern() => new FillPattern(solid);

        internal override void Read(XElement x)
        {
            base.Read(x);
            solid = (bool?)x.Attribute("Solid") ?? false;
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            x.SetAttributeValue("Solid", solid);
        }
    }

    public class OverrideGraphicSettings
    {
        internal ElementId projectionFillPatternId = ElementId.InvalidElementId;
        internal bool projectionFillPatternVisible = true;

        public OverrideGraphicSettings SetProjectionFillPatternId(ElementId fillPatternId)
        {
            projectionFillPatternId = fillPatternId;
            return this;
        }

        public OverrideGraphicSettings SetProjectionFillPatternVisible(bool fillPatternVisible)
        {
            projectionFillPatternVisible = fillPatternVisible;
            return this;
        }

        internal OverrideGraphicSettings Copy() => (OverrideGraphicSettings)MemberwiseClone();
    }

    public class View : Element
    {
        internal Dictionary<ElementId, OverrideGraphicSettings> overrides = new Dictionary<ElementId, OverrideGraphicSettings>();

        internal View() { }

        /// <summary>The stored settings for the element, or new ones.</summary>
        public OverrideGraphicSettings GetElementOverrides(ElementId elementId) =>
            overrides.TryGetValue(elementId, out OverrideGraphicSettings s) ? s.Copy() : new OverrideGraphicSettings();

        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings)
        {
            Modify();
            overrides[elementId] = overrideGraphicSettings.Copy();
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            overrides = x.Elements("Override").ToDictionary(o => ReadId(o, "Element"), o => new OverrideGraphicSettings
            {
                projectionFillPatternId = ReadId(o, "ProjectionFillPattern"),
                projectionFillPatternVisible = (bool?)o.Attribute("ProjectionFillPatternVisible") ?? true,
            });
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            foreach (var o in overrides)
            {
                var e = new XElement("Override", new XAttribute("Element", o.Key),
                    new XAttribute("ProjectionFillPatternVisible", o.Value.projectionFillPatternVisible));
                WriteId(e, "ProjectionFillPattern", o.Value.projectionFillPatternId);
                x.Add(e);
            }
        }
    }

    public class ViewPlan : View { internal ViewPlan() { } }

    public class ViewSection : View { internal ViewSection() { } }

    public class ViewDrafting : View { internal ViewDrafting() { } }

    public class ViewSheet : View
    {
        internal List<ElementId> placedViewIds = new List<ElementId>();

        internal ViewSheet() { }

        internal override BuiltInCategory DefaultCategory => BuiltInCategory.OST_Sheets;

        public ISet<ElementId> GetAllPlacedViews() => new HashSet<ElementId>(placedViewIds);

        internal override void Read(XElement x)
        {
            base.Read(x);
            placedViewIds = ReadIds(x, "Views");
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteIds(x, "Views", placedViewIds);
        }
    }

    public class TextElement : Element
    {
        string text;
        XYZ coord;

        internal TextElement() { }

        internal override BuiltInCategory DefaultCategory => BuiltInCategory.OST_TextNotes;

        public string Text
        {
            get => text;
            set { Modify(); text = value; }
        }

        public XYZ Coord
        {
            get => coord;
            set { Modify(); coord = value; }
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            text = (string)x.Attribute("Text") ?? "";
            coord = ReadXYZ(x, "Coord") ?? XYZ.Zero;
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            x.SetAttributeValue("Text", text);
            x.SetAttributeValue("Coord", coord);
        }
    }

    /// <summary>Its Name is its text type's name.</summary>
    public class TextNote : TextElement { internal TextNote() { } }

    public class Group : Element
    {
        internal List<ElementId> memberIds = new List<ElementId>();

        internal Group() { }

        internal override BuiltInCategory DefaultCategory => BuiltInCategory.OST_IOSDetailGroups;

        public IList<ElementId> GetMemberIds() => new List<ElementId>(memberIds);

        internal override void Read(XElement x)
        {
            base.Read(x);
            memberIds = ReadIds(x, "Members");
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteIds(x, "Members", memberIds);
        }
    }

    public class IndependentTag : Element
    {
        internal ElementId taggedId = ElementId.InvalidElementId;
        XYZ head;

        internal IndependentTag() { }

        public ElementId TaggedLocalElementId => taggedId;

        public XYZ TagHeadPosition
        {
            get => head;
            set { Modify(); head = value; }
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            taggedId = ReadId(x, "Tagged");
            head = ReadXYZ(x, "Head") ?? XYZ.Zero;
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "Tagged", taggedId);
            x.SetAttributeValue("Head", head);
        }
    }

    public class GraphicsStyle : Element { internal GraphicsStyle() { } }

    /// <summary>A line element; one that is no DetailLine stands for a model line.</summary>
    public class CurveElement : Element
    {
        internal Line line;
        internal ElementId lineStyleId = ElementId.InvalidElementId;

        internal CurveElement() { }

        internal override BuiltInCategory DefaultCategory => BuiltInCategory.OST_Lines;

        public Element LineStyle => Get<Element>(lineStyleId);

        /// <summary>The name of its line style.</summary>
        public override string Name => LineStyle?.Name ?? name;

        /// <summary>Its line, with end point references when asked for.</summary>
        public override GeometryElement get_Geometry(Options options) =>
            new GeometryElement(line.Copy(options.ComputeReferences ? Id : null));

        internal void SetLine(Line value)
        {
            line = value;
            SetParameter("长度", value.Length);
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            lineStyleId = ReadId(x, "LineStyle");
            SetLine(Line.CreateBound(ReadXYZ(x, "Start"), ReadXYZ(x, "End")));
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "LineStyle", lineStyleId);
            x.SetAttributeValue("Start", line.GetEndPoint(0));
            x.SetAttributeValue("End", line.GetEndPoint(1));
        }
    }

    public class DetailCurve : CurveElement { internal DetailCurve() { } }

    public class DetailLine : DetailCurve { internal DetailLine() { } }

    public class DimensionType : ElementType { internal DimensionType() { } }

    public class DimensionSegment
    {
        internal DimensionSegment(double value) { Value = value; }
        public double? Value { get; }
    }

    public class DimensionSegmentArray : List<DimensionSegment> { }

    public class Dimension : Element
    {
        internal ElementId typeId = ElementId.InvalidElementId;
        internal Line line;
        internal List<XYZ> points = new List<XYZ>();

        internal Dimension() { }

        internal DimensionType DimensionType => Get<DimensionType>(typeId);

        /// <summary>The name of its type.</summary>
        public override string Name => DimensionType?.Name ?? name;

        /// <summary>The places of its reference points along its line, in order.</summary>
        List<double> Places() => points.Select(p => p.Subtract(line.GetEndPoint(0)).DotProduct(line.Direction)).OrderBy(t => t).ToList();

        /// <summary>One segment per gap between neighbouring references along its line.</summary>
        public DimensionSegmentArray Segments
        {
            get
            {
                // Two references give one segment here; Revit leaves Segments empty for a
                // one-segment dimension and gives its measure in Dimension.Value.
                List<double> t = Places();
                var segments = new DimensionSegmentArray();
                for (int i = 1; i < t.Count; i++)
                    segments.Add(new DimensionSegment(t[i] - t[i - 1]));
                return segments;
            }
        }

        /// <summary>Sets the references and "总长度", the distance between the outermost ones.</summary>
        internal void SetReferences(Line dimensionLine, IEnumerable<XYZ> referencePoints)
        {
            line = dimensionLine;
            points = referencePoints.ToList();
            List<double> t = Places();
            SetParameter("总长度", t.Last() - t.First());
        }

        internal override void Read(XElement x)
        {
            base.Read(x);
            typeId = ReadId(x, "DimensionType");
            SetReferences(Line.CreateBound(ReadXYZ(x, "Start"), ReadXYZ(x, "End")),
                ((string)x.Attribute("Points")).Split(';').Select(XYZ.Parse));
        }

        internal override void Write(XElement x)
        {
            base.Write(x);
            WriteId(x, "DimensionType", typeId);
            x.SetAttributeValue("Start", line.GetEndPoint(0));
            x.SetAttributeValue("End", line.GetEndPoint(1));
            x.SetAttributeValue("Points", string.Join(";", points));
        }
    }

    public static class ElementTransformUtils
    {
        /// <summary>Turns an element's location point, or its line's ends, about the axis.</summary>
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            document.Modifying();
            Element e = document.GetElement(elementId) ?? throw new ArgumentException("The element is not in the document.");
            XYZ origin = axis.GetEndPoint(0);
            // An element with neither a location nor a line, such as a text note, is left
            // unchanged here without error, while Revit rotates it.
            if (e.Location is LocationPoint lp)
                lp.Rotate(axis, angle);
            else if (e.Location is LocationCurve lc)
                lc.Curve = ((Line)lc.Curve).Rotate(origin, axis.Direction, angle);
            else if (e is CurveElement ce)
                ce.SetLine(ce.line.Rotate(origin, axis.Direction, angle));
        }
    }
}
