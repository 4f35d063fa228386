// A stand-in for Revit's API, not Revit: the attributes that an external command carries.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    public enum RegenerationOption { Manual }

    public enum JournalingMode { UsingCommandData, NoCommandData }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { }
    }
}

// Namespaces that the add-in imports and calls nothing of.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room { }
}

namespace Autodesk.Revit.DB.IFC
{
    public class ExporterIFC { }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { }
}
