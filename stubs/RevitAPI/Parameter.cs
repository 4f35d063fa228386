// A stand-in for Revit's API, not Revit: element ids and parameters.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId
    {
        public ElementId(int id) { IntegerValue = id; }

        internal int IntegerValue { get; }

        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public override bool Equals(object obj) => obj is ElementId other && other.IntegerValue == IntegerValue;

        public override int GetHashCode() => IntegerValue;

        public override string ToString() => IntegerValue.ToString(CultureInfo.InvariantCulture);
    }

    public enum BuiltInParameter { SHEET_NAME, SHEET_NUMBER }

    /// <summary>Holds a Double (lengths in feet), an Integer or a String.</summary>
    public class Parameter
    {
        readonly Element owner;
        readonly Type kind;

        internal Parameter(Element owner, string name, Type kind, object value)
        {
            this.owner = owner;
            Name = name;
            this.kind = kind;
            Value = value;
        }

        internal string Name { get; }
        internal object Value { get; set; }

        public double AsDouble() => Value is double d ? d : 0;

        public int AsInteger() => Value is int i ? i : 0;

        public string AsString() => Value as string;

        /// <summary>The text shown to a user: a length in whole millimetres, else the value as it is.</summary>
        public string AsValueString() => Value is double d
            ? Math.Round(d * 304.8, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture)
            : Convert.ToString(Value, CultureInfo.InvariantCulture);

        public bool Set(double value) => Store(typeof(double), value);

        public bool Set(int value) => Store(typeof(int), value);

        public bool Set(string value) => Store(typeof(string), value);

        /// <summary>
        /// Revit also refuses to set a read-only parameter; this stub has no read-only parameters
        /// and refuses only a value whose type differs from the stored kind.
        /// </summary>
        bool Store(Type type, object value)
        {
            if (type != kind)
                return false;
            owner.Modify();
            Value = value;
            return true;
        }

        internal Parameter CopyTo(Element element) => new Parameter(element, Name, kind, Value);

        internal static Parameter Read(Element owner, XElement x)
        {
            string name = (string)x.Attribute("Name");
            if (x.Attribute("Double") is XAttribute d)
                return new Parameter(owner, name, typeof(double), double.Parse(d.Value, CultureInfo.InvariantCulture));
            if (x.Attribute("Integer") is XAttribute i)
                return new Parameter(owner, name, typeof(int), int.Parse(i.Value, CultureInfo.InvariantCulture));
            return new Parameter(owner, name, typeof(string), (string)x.Attribute("String") ?? "");
        }

        internal XElement Write()
        {
            string kindName = kind == typeof(double) ? "Double" : kind == typeof(int) ? "Integer" : "String";
            string text = Value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(Value, CultureInfo.InvariantCulture);
            return new XElement("Parameter", new XAttribute("Name", Name), new XAttribute(kindName, text ?? ""));
        }
    }
}
