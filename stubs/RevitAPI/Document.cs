// A stand-in for Revit's API, not Revit: a model held in memory, read from and saved to the
// stand-in's plain XML model file, with transactions, collectors and element creation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        readonly ApplicationServices.Application application;
        ElementId activeViewId = ElementId.InvalidElementId;
        int lastId;

        internal Document(string path, ApplicationServices.Application application)
        {
            PathName = path;
            this.application = application;
            Create = new Creation.Document(this);
            XElement root = XDocument.Load(path).Root;
            Restore(root);
            lastId = elements.Count == 0 ? 0 : elements.Keys.Max();
        }

        internal IEnumerable<Element> Elements => elements.Values;

        internal Transaction OpenTransaction { get; set; }

        internal ElementId DefaultLineStyleId { get; private set; }

        public string PathName { get; }

        public View ActiveView => GetElement(activeViewId) as View;

        public Creation.Document Create { get; }

        /// <summary>The element with that id, or null.</summary>
        public Element GetElement(ElementId id) =>
            id != null && elements.TryGetValue(id.IntegerValue, out Element e) ? e : null;

        /// <summary>Removes the element; a group takes its members with it.</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            Modifying();
            Element e = GetElement(elementId) ?? throw new ArgumentException("The element " + elementId + " is not in the document.");
            // Only the element and, for a group, its member ids are removed and returned here;
            // Revit also deletes the elements that depend on the deleted one and returns their ids
            // too.
            var deleted = new List<ElementId> { elementId };
            if (e is Group g)
                deleted.AddRange(g.memberIds);
            foreach (ElementId id in deleted)
                elements.Remove(id.IntegerValue);
            return deleted;
        }

        /// <summary>Writes the model back to its file.</summary>
        public void Save() => new XDocument(ToXml()).Save(PathName);

        internal void Modifying()
        {
            if (OpenTransaction == null)
                throw new InvalidOperationException("The document cannot be modified: no transaction is open.");
        }

        internal T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(++lastId);
            element.Document = this;
            elements.Add(lastId, element);
            return element;
        }

        internal void RaiseFailuresProcessing(FailuresProcessingEventArgs e) => application?.RaiseFailuresProcessing(e);

        internal XElement ToXml()
        {
            var root = new XElement("Model");
            Element.WriteId(root, "ActiveView", activeViewId);
            Element.WriteId(root, "DefaultLineStyle", DefaultLineStyleId);
            foreach (Element e in elements.Values)
            {
                var x = new XElement(e.GetType().Name, new XAttribute("Id", e.Id));
                e.Write(x);
                root.Add(x);
            }
            return root;
        }

        /// <summary>Makes the model what the XML says, keeping the objects of the elements that stay.</summary>
        internal void Restore(XElement root)
        {
            activeViewId = Element.ReadId(root, "ActiveView");
            DefaultLineStyleId = Element.ReadId(root, "DefaultLineStyle");
            var kept = new HashSet<int>();
            foreach (XElement x in root.Elements())
            {
                int id = (int)x.Attribute("Id");
                kept.Add(id);
                if (!elements.TryGetValue(id, out Element e) || e.GetType().Name != x.Name.LocalName)
                {
                    Type type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + x.Name.LocalName);
                    if (type == null || !typeof(Element).IsAssignableFrom(type))
                        throw new InvalidDataException("Unknown element in the model file: " + x.Name);
                    e = (Element)Activator.CreateInstance(type, true);
                    e.Id = new ElementId(id);
                    e.Document = this;
                    elements[id] = e;
                }
                e.Read(x);
            }
            foreach (int id in elements.Keys.Where(k => !kept.Contains(k)).ToList())
                elements.Remove(id);
        }
    }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public class Transaction : IDisposable
    {
        readonly Document document;
        readonly string name;
        XElement before;
        TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name)
        {
            this.document = document;
            this.name = name;
        }

        public TransactionStatus Start()
        {
            if (document.OpenTransaction != null)
                throw new InvalidOperationException("Another transaction is already open in the document.");
            before = document.ToXml();
            document.OpenTransaction = this;
            return status = TransactionStatus.Started;
        }

        /// <summary>Raises FailuresProcessing with the warnings posted in the transaction, then commits.</summary>
        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            // The accessor always holds an empty list and the result a handler sets is never read,
            // so the commit always goes through here; Revit passes the posted warnings and errors
            // and lets that result decide whether the transaction commits or rolls back.
            document.RaiseFailuresProcessing(new FailuresProcessingEventArgs(new FailuresAccessor(name, new List<FailureMessageAccessor>())));
            document.OpenTransaction = null;
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            document.Restore(before);
            document.OpenTransaction = null;
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus() => status;

        /// <summary>A transaction left open is rolled back.</summary>
        public void Dispose()
        {
            if (status == TransactionStatus.Started)
                RollBack();
        }
    }

    /// <summary>
    /// Only two of Revit's processing results exist here; Revit also has ProceedWithRollBack and
    /// WaitForUserInput.
    /// </summary>
    public enum FailureProcessingResult { Continue, ProceedWithCommit }

    public enum FailureSeverity { Warning, Error }

    public class FailureMessageAccessor
    {
        readonly FailureSeverity severity;

        internal FailureMessageAccessor(FailureSeverity severity = FailureSeverity.Warning) { this.severity = severity; }

        public FailureSeverity GetSeverity() => severity;
    }

    public class FailuresAccessor
    {
        readonly string transactionName;
        readonly List<FailureMessageAccessor> messages;

        internal FailuresAccessor(string transactionName, List<FailureMessageAccessor> messages)
        {
            this.transactionName = transactionName;
            this.messages = messages;
        }

        public string GetTransactionName() => transactionName;

        public IList<FailureMessageAccessor> GetFailureMessages() => new List<FailureMessageAccessor>(messages);

        /// <summary>Removes a warning; an error cannot be deleted as one.</summary>
        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning)
                throw new ArgumentException("Only a warning can be deleted.");
            messages.Remove(failure);
        }
    }

    /// <summary>Every element of the document, or those drawn only in one view plus the model's instances and floors.</summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        readonly Document document;
        readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();

        /// <summary>
        /// A collector with no filter enumerates every element here, unlike Revit, which throws if
        /// a collector is iterated before any filter is applied.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            this.document = document;
        }

        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            // The view filter keeps elements owned by the view plus every unowned family instance
            // and floor, whatever the view shows; Revit keeps the elements visible in that view.
            filters.Add(e => e.ownerViewId.Equals(viewId)
                || (e.ownerViewId.Equals(ElementId.InvalidElementId) && (e is FamilyInstance || e is Floor)));
        }

        public FilteredElementCollector OfClass(Type type)
        {
            filters.Add(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            filters.Add(e => e.Category == category);
            return this;
        }

        /// <summary>Reads the document as it is at the time of each enumeration.</summary>
        public IEnumerator<Element> GetEnumerator() =>
            document.Elements.Where(e => filters.All(f => f(e))).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : EventArgs
    {
        readonly FailuresAccessor accessor;

        internal FailuresProcessingEventArgs(FailuresAccessor accessor) { this.accessor = accessor; }

        internal FailureProcessingResult ProcessingResult { get; private set; }

        public FailuresAccessor GetFailuresAccessor() => accessor;

        public void SetProcessingResult(FailureProcessingResult result) => ProcessingResult = result;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Document
    {
        readonly DB.Document document;

        internal Document(DB.Document document) { this.document = document; }

        /// <summary>A DetailLine drawn in the view, in the model's default line style.</summary>
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            document.Modifying();
            var line = new DetailLine { ownerViewId = view.Id, lineStyleId = document.DefaultLineStyleId };
            // The curve is cast to Line, so an arc or other curve throws InvalidCastException
            // here, while Revit accepts any bounded curve.
            line.SetLine((Line)geometryCurve);
            return document.Add(line);
        }

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            document.Modifying();
            List<Reference> refs = references.ToList();
            if (refs.Count < 2)
                throw new ArgumentException("A dimension needs at least two references.");
            var dimension = new Dimension { ownerViewId = view.Id, typeId = dimensionType.Id };
            dimension.SetReferences(line, refs.Select(r => r.Point));
            dimension.SetParameter("引线", 1);
            return document.Add(dimension);
        }

        /// <summary>An instance drawn in the view at the point.</summary>
        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
        {
            FamilyInstance instance = NewInstance(origin, symbol);
            instance.ownerViewId = specView.Id;
            return instance;
        }

        /// <summary>A model instance at the point projected onto the face's plane.</summary>
        public FamilyInstance NewFamilyInstance(Face face, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            // A face that is not a PlanarFace throws InvalidCastException here, and
            // referenceDirection is ignored, so the instance is never turned; Revit places on any
            // face and orients the instance by that direction.
            var plane = (PlanarFace)face ?? throw new ArgumentNullException(nameof(face));
            return NewInstance(location.Subtract(plane.FaceNormal.Multiply(location.Subtract(plane.Origin).DotProduct(plane.FaceNormal))), symbol);
        }

        FamilyInstance NewInstance(XYZ point, FamilySymbol symbol)
        {
            document.Modifying();
            if (symbol == null)
                throw new ArgumentNullException(nameof(symbol));
            if (!symbol.IsActive)
                throw new InvalidOperationException("The symbol is not active.");
            var instance = new FamilyInstance { symbolId = symbol.Id };
            instance.location = new LocationPoint { Owner = instance, Point = point };
            instance.parameters = symbol.Family.parameters.Select(p => p.CopyTo(instance)).ToList();
            return document.Add(instance);
        }
    }
}
