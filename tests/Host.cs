using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXRIRIO.Tests
{
    /// <summary>Does the host's part for a test: opens a model written from XML (active view 1), selects, runs one command.</summary>
    sealed class Host
    {
        public readonly UIApplication App = new UIApplication();
        public string Output = "";

        public Host(string elements, params int[] selected)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            File.WriteAllText(path, "<Model ActiveView='1'><ViewPlan Id='1' Name='标高 1' />" + elements + "</Model>");
            App.OpenAndActivateDocument(path);
            App.ActiveUIDocument.Selection.SetElementIds(selected.Select(i => new ElementId(i)).ToList());
        }

        public Document Doc => App.ActiveUIDocument.Document;

        public Element this[int id] => Doc.GetElement(new ElementId(id));

        public string Value(int id, string parameter) => this[id].LookupParameter(parameter).AsValueString();

        /// <summary>Runs the command with the lines of input as TaskDialog answers; Output holds what it wrote.</summary>
        public Result Run(IExternalCommand command, string input = "")
        {
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(input));
            try
            {
                string message = "";
                return command.Execute(new ExternalCommandData(App), ref message, new ElementSet());
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetIn(oldIn);
                Output = output.ToString();
            }
        }

        /// <summary>Answers the next dialog of type T as a user would: types the texts into its boxes and presses OK, or Cancel where texts is null.</summary>
        public static void Answer<T>(params string[] texts) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                if (texts == null)
                {
                    ((Button)form.CancelButton).PerformClick();
                    return;
                }
                for (int i = 0; i < texts.Length; i++)
                    form.Controls["textBox" + (i + 1)].Text = texts[i];
                ((Button)form.AcceptButton).PerformClick();
            };
            timer.Start();
        }
    }
}
