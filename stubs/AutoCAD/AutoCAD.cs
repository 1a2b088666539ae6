// A stand-in for AutoCAD's .NET API: AutoCAD is a CAD system and is not rebuilt here. It holds only
// what Clockdock uses, and acad.exe's Main does the host's part: it loads the plug-in, as NETLOAD does,
// and runs the commands given to it, as AutoCAD's command line does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            this.GlobalName = globalName;
        }

        public string GlobalName { get; private set; }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum PaletteSetStyles
    {
        NameEditable = 1,
        ShowPropertiesMenu = 2,
        ShowAutoHideButton = 4,
        ShowCloseButton = 8
    }

    // A plain window titled with the palette set's name, showing the controls added to it.
    public class PaletteSet : Form
    {
        public PaletteSet(string name, Guid id)
        {
            this.Text = name;
        }

        public PaletteSetStyles Style { get; set; }

        public void Add(string name, Control control)
        {
            // The name is ignored here, unlike AutoCAD, which shows it as the palette's tab title.
            this.Controls.Add(control);
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        // The ribbon is shown when AutoCAD starts.
        internal static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "RIBBONSTATE", 1 } };

        // The commands of the loaded plug-ins, by their upper-case names.
        internal static readonly Dictionary<string, MethodInfo> Commands = new Dictionary<string, MethodInfo>();

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            return SystemVariables[name];
        }

        // acad.exe PLUGIN.dll [COMMAND ...]
        [STAThread]
        static void Main(string[] args)
        {
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    foreach (CommandMethodAttribute command in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    {
                        Commands[command.GlobalName.ToUpperInvariant()] = method;
                    }
                }
            }
            for (int i = 1; i < args.Length; i++)
            {
                DocumentManager.MdiActiveDocument.SendStringToExecute(args[i] + " ", true, false, true);
            }
            System.Windows.Forms.Application.Run();
        }
    }

    public class DocumentCollection
    {
        // null while no drawing is open.
        public Document MdiActiveDocument { get; set; } = new Document();
    }

    public class Document
    {
        // Runs one command line: "_" and "." before a name are AutoCAD's prefixes, the space ends it.
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // This stub runs the command at once and ignores activate and wrapUpInactiveDoc,
            // unlike AutoCAD, which queues the string and runs it only after the calling command
            // returns.
            string line = command.Trim();
            if (echoCommand)
            {
                Console.WriteLine("Command: " + line);
            }
            string name = line.TrimStart('_', '.').ToUpperInvariant();
            if (name == "RIBBON" || name == "RIBBONCLOSE")
            {
                Application.SystemVariables["RIBBONSTATE"] = name == "RIBBON" ? 1 : 0;
            }
            else if (Application.Commands.ContainsKey(name))
            {
                Application.Commands[name].Invoke(null, null);
            }
            else
            {
                Console.WriteLine("Unknown command \"" + name + "\".  Press F1 for help.");
            }
        }
    }
}
