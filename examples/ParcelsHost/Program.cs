// Example host: does the CAD host's part for the Parcels plug-in (not a CAD system). It opens the
// drawing, loads Parcels.dll, calls Initialize on the class that [assembly: CommandClass] names and
// then runs the command lines read from standard input on the WinForms UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using CadApp = Bricscad.ApplicationServices.Application;
using WinApp = System.Windows.Forms.Application;

namespace ParcelsHost
{
    /// <summary>
    /// The plugin instance and the commands map are shared by LoadPlugin and Run. Both are only
    /// ever invoked on the UI thread, so no locking is needed.
    /// </summary>
    internal static class Program
    {
        private static object plugin;
        /// <summary>
        /// Command names match regardless of case, and each key is the GlobalName of a
        /// CommandMethod.
        /// </summary>
        private static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// WinForms needs an STA thread. Main's thread runs the message loop, and every command
        /// runs on it.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // Given a path argument, the host opens that drawing; with no argument it starts a new
            // empty one.
            Document doc = args.Length > 0 ? CadApp.DocumentManager.Open(args[0]) : CadApp.DocumentManager.Add("");

            // The UI thread: commands run here, so the palettes stay live between commands.
            var ui = new Form();
            // Reading Handle forces the window handle to be created. Control.Invoke from the
            // reader thread fails without one.
            IntPtr handle = ui.Handle;
            // The reader thread blocks on standard input so the UI thread stays free. Invoke waits
            // for each call, so commands run one at a time, in input order.
            var reader = new Thread(() =>
            {
                // The plugin is loaded and initialized before the first command line is read.
                ui.Invoke((Action)LoadPlugin);
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    // QUIT or the end of input stops the loop, and blank lines are skipped.
                    if (line.Equals("QUIT", StringComparison.OrdinalIgnoreCase)) break;
                    if (line.Length > 0) ui.Invoke((Action)(() => Run(doc, line)));
                }
                // ExitThread ends WinApp.Run in Main, which then returns 0. IsBackground keeps
                // this thread from holding the process open.
                ui.Invoke((Action)WinApp.ExitThread);
            }) { IsBackground = true };
            reader.Start();
            WinApp.Run();
            return 0;
        }

        private static void LoadPlugin()
        {
            try
            {
                string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Parcels.dll");
                Assembly asm = Assembly.LoadFrom(dll);
                // If the assembly has no CommandClass attribute, this dereferences null and lands
                // in the catch below.
                Type type = asm.GetCustomAttribute<CommandClassAttribute>().Type;
                plugin = Activator.CreateInstance(type);
                ((IExtensionApplication)plugin).Initialize();
                foreach (MethodInfo m in type.GetMethods())
                {
                    var cmd = m.GetCustomAttribute<CommandMethodAttribute>();
                    // When two methods share a GlobalName, the later one found wins.
                    if (cmd != null) commands[cmd.GlobalName] = m;
                }
            }
            catch (System.Exception ex)
            {
                // On failure the map is cleared, so every later line falls through to the built-in
                // commands or to "Unknown command".
                Console.WriteLine("Error loading Parcels.dll: " + (ex.InnerException ?? ex).Message);
                commands.Clear();
            }
        }

        private static void Run(Document doc, string line)
        {
            // The first word is the command and the trimmed rest is its argument, which only SAVE
            // uses. For example, "SAVE out.dxf" gives the name "SAVE" and the argument "out.dxf".
            string name = line.Split(' ')[0];
            string arg = line.Substring(name.Length).Trim();
            try
            {
                // Plugin commands are checked first, so a plugin command named LIST, REGION or
                // SAVE shadows the built-in one. They are invoked as parameterless instance
                // methods.
                if (commands.TryGetValue(name, out MethodInfo method)) method.Invoke(plugin, null);
                else if (name.Equals("LIST", StringComparison.OrdinalIgnoreCase)) List(doc);
                else if (name.Equals("REGION", StringComparison.OrdinalIgnoreCase)) MakeRegions(doc);
                else if (name.Equals("SAVE", StringComparison.OrdinalIgnoreCase)) doc.Database.DxfOut(arg, 16, false);
                else Console.WriteLine("Unknown command: " + name);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error: " + (ex.InnerException ?? ex).Message);
            }
            // A blank line after each command's output separates one command from the next.
            Console.WriteLine();
        }

        /// <summary>LIST: handle, DXF name and layer of each entity.</summary>
        private static void List(Document doc)
        {
            // The transaction is only read from, so it is not committed.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                PromptSelectionResult all = doc.Editor.SelectAll();
                if (all.Status != PromptStatus.OK) return;
                foreach (ObjectId id in all.Value.GetObjectIds())
                {
                    var ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    Console.WriteLine(id.Handle + "\t" + ent.DxfName + "\t" + ent.Layer);
                }
            }
        }

        /// <summary>REGION: the picked closed polylines become regions.</summary>
        private static void MakeRegions(Document doc)
        {
            PromptSelectionResult sel = doc.Editor.GetSelection(new PromptSelectionOptions { MessageForAdding = "Select closed polylines: " });
            if (sel.Status != PromptStatus.OK) return;
            using (doc.LockDocument())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(doc.Database.CurrentSpaceId, OpenMode.ForWrite);
                foreach (ObjectId id in sel.Value.GetObjectIds())
                {
                    // Anything that is not a closed Polyline is skipped. The polyline is opened
                    // for write because it is erased below.
                    if (!(tr.GetObject(id, OpenMode.ForWrite) is Polyline pl) || !pl.Closed) continue;
                    var curves = new DBObjectCollection { pl };
                    foreach (Region reg in Region.CreateFromCurves(curves))
                    {
                        // Each region takes the polyline's entity properties, such as its layer.
                        reg.SetPropertiesFrom(pl);
                        space.AppendEntity(reg);
                        tr.AddNewlyCreatedDBObject(reg, true);
                        Console.WriteLine(reg.ObjectId.Handle + "\tREGION");
                    }
                    // The polyline is erased after its regions are added, so it is replaced by
                    // them.
                    pl.Erase();
                }
                // Without Commit, disposing the transaction would undo the new regions and the
                // erase.
                tr.Commit();
            }
        }
    }
}
