// A stand-in for Revit's API, not Revit: the application, the active document, the selection
// and TaskDialog, which writes to standard output and reads its answers from standard input.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal Application() { }

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        internal void RaiseFailuresProcessing(FailuresProcessingEventArgs e) => FailuresProcessing?.Invoke(this, e);
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled = 1, Succeeded = 0, Failed = -1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        internal ExternalCommandData(UIApplication application) { Application = application; }

        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        internal UIApplication() { Application = new ApplicationServices.Application(); }

        public ApplicationServices.Application Application { get; }

        public UIDocument ActiveUIDocument { get; private set; }

        /// <summary>Opens a model file in the stand-in's XML form and makes it the active document.</summary>
        public UIDocument OpenAndActivateDocument(string fileName) =>
            ActiveUIDocument = new UIDocument(new Document(fileName, Application));
    }

    public class UIDocument
    {
        internal UIDocument(Document document) { Document = document; }

        public Document Document { get; }

        public Selection.Selection Selection { get; } = new Selection.Selection();

        public View ActiveView => Document.ActiveView;

        /// <summary>Only redraws: changes nothing.</summary>
        public void RefreshActiveView() { }

        /// <summary>Only redraws: changes nothing.</summary>
        public void ShowElements(ICollection<ElementId> elementIds) { }
    }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Yes = 2, No = 4 }

    public enum TaskDialogResult { Close = 8, Yes = 6, No = 7 }

    public class TaskDialog
    {
        readonly string title;

        public TaskDialog(string title) { this.title = title; }

        public string MainContent { get; set; }

        public TaskDialogCommonButtons CommonButtons { get; set; }

        /// <summary>Writes the question and reads the answer, "Yes" or "No", as one line of standard input.</summary>
        public TaskDialogResult Show()
        {
            Console.WriteLine(title + ": " + MainContent + " (Yes/No)");
            string answer = Console.In.ReadLine();
            return answer != null && answer.Trim() == "Yes" ? TaskDialogResult.Yes : TaskDialogResult.No;
        }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine(title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        List<ElementId> ids = new List<ElementId>();

        internal Selection() { }

        /// <summary>A new list of the selected ids.</summary>
        public ICollection<ElementId> GetElementIds() => new List<ElementId>(ids);

        public void SetElementIds(ICollection<ElementId> elementIds) => ids = new List<ElementId>(elementIds);
    }
}
