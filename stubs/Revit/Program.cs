// A stand-in for Revit, not Revit: it does Revit's part for one command run. It opens a model
// file (the stand-in's XML form), selects the ids, finds the command in IXRIRIO.addin, creates
// the class from the manifest's Assembly and FullClassName, calls Execute, prints the Result and
// message and the selected ids, and saves the model when the Result is Succeeded.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Revit
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Revit.exe MODEL COMMAND [ID ...]");
                return 2;
            }
            if (!File.Exists(args[0]))
            {
                Console.Error.WriteLine("No such model file: " + args[0]);
                return 2;
            }
            string manifest = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXRIRIO.addin");
            XElement addIn = XDocument.Load(manifest).Root.Elements("AddIn")
                .FirstOrDefault(a => (string)a.Element("Text") == args[1] || (string)a.Element("FullClassName") == args[1]);
            if (addIn == null)
            {
                Console.Error.WriteLine("No such command in IXRIRIO.addin: " + args[1]);
                return 2;
            }

            var application = new UIApplication();
            UIDocument uidoc = application.OpenAndActivateDocument(Path.GetFullPath(args[0]));
            uidoc.Selection.SetElementIds(args.Skip(2).Select(a => new ElementId(int.Parse(a))).ToList());

            Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(manifest), (string)addIn.Element("Assembly")));
            var command = (IExternalCommand)assembly.CreateInstance((string)addIn.Element("FullClassName"), false,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
            string message = "";
            Result result;
            try
            {
                result = command.Execute(new ExternalCommandData(application), ref message, new ElementSet());
            }
            catch (Exception e)
            {
                Console.WriteLine("Result: Failed " + e);
                return 1;
            }
            Console.WriteLine("Result: " + result + (string.IsNullOrEmpty(message) ? "" : " " + message));
            Console.WriteLine("Selection: " + string.Join(" ", uidoc.Selection.GetElementIds()));
            if (result == Result.Succeeded)
                uidoc.Document.Save();
            return 0;
        }
    }
}
