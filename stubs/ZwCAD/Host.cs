// The ZWCAD stand-in: the host program. It loads the plug-in, calls Initialize, registers its commands and runs a command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZwCADHost
{
    public static class Host
    {
        static readonly object gate = new object();
        static readonly StringBuilder sent = new StringBuilder(), typed = new StringBuilder(), partial = new StringBuilder();
        static readonly Queue<string> lines = new Queue<string>();
        static bool linesDone;
        static IEnumerator<object> script;
        static TextWriter output = Console.Out;
        static Dictionary<string, MethodInfo> commands;

        /// <summary>Called with each dialog that ShowModalDialog shows, once it is on screen.</summary>
        public static Action<Form> DialogShown;

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1) { Console.Error.WriteLine("usage: mono ZwCAD.exe <plug-in dll>"); return 2; }
            var plugin = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            var reader = new Thread(() =>
            {
                string l;
                while ((l = Console.In.ReadLine()) != null)
                    lock (gate) { lines.Enqueue(l); Monitor.PulseAll(gate); }
                lock (gate) { linesDone = true; Monitor.PulseAll(gate); }
            }) { IsBackground = true };
            Start(plugin, null, Console.Out);
            reader.Start();
            Loop();
            return 0;
        }

        /// <summary>Runs the plug-in in this process: each string is one typed line, each Action runs when the host reaches it.</summary>
        public static void Run(Assembly plugin, IEnumerable<object> inputs, TextWriter writer)
        {
            Start(plugin, inputs.GetEnumerator(), writer);
            Loop();
        }

        static void Start(Assembly plugin, IEnumerator<object> inputs, TextWriter writer)
        {
            lock (gate) { sent.Clear(); typed.Clear(); partial.Clear(); lines.Clear(); linesDone = false; script = inputs; output = writer; }
            Application.Variables.Clear();
            // Only CMDNAMES and COLORTHEME are set up as system variables here, whereas ZWCAD
            // starts each session with its full set of system variables.
            Application.Variables["CMDNAMES"] = "";
            Application.Variables["COLORTHEME"] = (short)0;
            Application.DocumentManager = new DocumentCollection();
            Application.DocumentManager.Add("Drawing1.dwg");
            ZwSoft.Windows.ComponentManager.Ribbon = new ZwSoft.Windows.RibbonControl();
            Types = LoadableTypes(plugin);
            commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            Apps = new List<IExtensionApplication>();
            foreach (var t in Types.Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract))
            {
                try
                {
                    var app = (IExtensionApplication)Activator.CreateInstance(t);
                    Apps.Add(app);
                    app.Initialize();
                }
                catch (System.Exception e) { Report("Initialize of " + t.FullName, e); }
            }
            // Only static methods are searched, so a CommandMethod on an instance method is never
            // registered in this stub; ZWCAD also registers those and calls them on an instance of
            // their class.
            foreach (var m in Types.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    commands[a.GlobalName] = m;
        }

        static List<Type> Types;
        static List<IExtensionApplication> Apps;

        static List<Type> LoadableTypes(Assembly a)
        {
            try { return a.GetTypes().ToList(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToList(); }
        }

        static void Loop()
        {
            string input;
            while ((input = Next()) != null)
            {
                Print("Command: " + input);
                // A line that starts with '(' is echoed and then dropped, where ZWCAD would
                // evaluate it as a LISP expression. An empty line does nothing here, while in
                // ZWCAD Enter at the command prompt repeats the last command.
                if (input.Length == 0 || input.StartsWith("(")) continue;
                if (commands.TryGetValue(input, out var m))
                {
                    Application.Variables["CMDNAMES"] = input.ToUpperInvariant();
                    try { m.Invoke(null, null); }
                    catch (TargetInvocationException e) { Report("command " + input, e.InnerException); }
                    finally { Application.Variables["CMDNAMES"] = ""; }
                }
                else if (string.Equals(input, "3DFACE", StringComparison.OrdinalIgnoreCase))
                    Face();
                else
                {
                    // Any other word is a host command: it takes inputs until an empty one.
                    var name = input.ToUpperInvariant();
                    Application.Variables["CMDNAMES"] = name;
                    // Apart from 3DFACE, no built-in command works in this stub: its inputs are
                    // only echoed, where ZWCAD would carry the command out or report it as
                    // unknown.
                    while (!string.IsNullOrEmpty(Prompt(name + ": "))) { }
                    Application.Variables["CMDNAMES"] = "";
                }
            }
            foreach (var app in Apps)
            {
                try { app.Terminate(); }
                catch (System.Exception e) { Report("Terminate of " + app.GetType().FullName, e); }
            }
            Flush();
        }

        /// <summary>3DFACE: three or four points x,y,z make a face that can be picked.</summary>
        static void Face()
        {
            Application.Variables["CMDNAMES"] = "3DFACE";
            var points = new List<Point3d>();
            foreach (var msg in new[] { "Specify first point: ", "Specify second point: ", "Specify third point: ", "Specify fourth point <create three-sided face>: " })
            {
                Point3d? p;
                string s;
                while ((p = ParsePoint(s = Prompt(msg))) == null && !string.IsNullOrEmpty(s)) Print("Invalid point.");
                if (p == null) break;
                points.Add(p.Value);
            }
            Application.Variables["CMDNAMES"] = "";
            if (points.Count < 3) return;
            if (points.Count == 3) points.Add(points[2]);
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                ms.AppendEntity(new Face(points.ToArray()));
                tr.Commit();
            }
        }

        static Point3d? ParsePoint(string s)
        {
            var c = (s ?? "").Split(',');
            var v = new double[3];
            // Only absolute x,y or x,y,z in invariant number format is read, with z taken as 0
            // when left out; ZWCAD also takes relative, polar and picked points.
            if (c.Length < 2 || c.Length > 3) return null;
            for (int i = 0; i < c.Length; i++)
                if (!double.TryParse(c[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return null;
            return new Point3d(v[0], v[1], v[2]);
        }

        /// <summary>Prints the prompt with the input it takes; null at the end of input.</summary>
        internal static string Prompt(string message)
        {
            var input = Next();
            Print(message.Trim('\r', '\n') + input);
            return input;
        }

        internal static void Send(string text) { lock (gate) { sent.Append(text); Monitor.PulseAll(gate); } }

        static void Report(string where, System.Exception e)
        {
            Print("Exception in " + where + ": " + e.GetType().FullName + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        /// <summary>Prints one line, after any text that WriteMessage left unfinished.</summary>
        internal static void Print(string line)
        {
            lock (gate) { Flush(); output.WriteLine(line); output.Flush(); }
        }

        /// <summary>WriteMessage: text is printed line by line; empty lines are left out.</summary>
        internal static void Write(string text)
        {
            lock (gate)
            {
                foreach (var c in text)
                {
                    if (c == '\n') Flush();
                    else if (c != '\r') partial.Append(c);
                }
            }
        }

        static void Flush()
        {
            lock (gate)
            {
                if (partial.Length > 0) { output.WriteLine(partial.ToString()); output.Flush(); }
                partial.Clear();
            }
        }

        // The next input: Enter, a line end or a space ends it; a text that starts with '(' runs to its closing parenthesis.
        static string Next()
        {
            var c = NextChar();
            if (c == null) return null;
            var s = new StringBuilder();
            if (c == '(')
            {
                int depth = 0;
                bool quoted = false;
                for (; c != null; c = NextChar())
                {
                    s.Append(c.Value);
                    if (quoted) { if (c == '\\') { c = NextChar(); if (c != null) s.Append(c.Value); } else if (c == '"') quoted = false; }
                    else if (c == '"') quoted = true;
                    else if (c == '(') depth++;
                    else if (c == ')' && --depth == 0) break;
                }
                c = NextChar();
                if (c != null && c != ' ' && c != '\n' && c != '\r') PushBack(c.Value);
            }
            else
                for (; c != null && c != ' ' && c != '\n' && c != '\r'; c = NextChar()) s.Append(c.Value);
            if (c == '\r') { var n = NextChar(); if (n != null && n != '\n') PushBack(n.Value); }
            return s.ToString();
        }

        static void PushBack(char c) { lock (gate) sent.Insert(0, c); }

        // Sent text comes before typed text; typed text comes from the reader thread or from the script.
        static char? NextChar()
        {
            while (true)
            {
                lock (gate)
                {
                    if (sent.Length > 0) return Take(sent);
                    if (typed.Length > 0) return Take(typed);
                    if (script == null)
                    {
                        if (lines.Count > 0) { typed.Append(lines.Dequeue()).Append('\n'); continue; }
                        if (linesDone) return null;
                        Monitor.Wait(gate);
                        continue;
                    }
                }
                if (!script.MoveNext()) { lock (gate) if (sent.Length == 0) return null; continue; }
                if (script.Current is Action a) a();
                else lock (gate) typed.Append(script.Current).Append('\n');
            }
        }

        static char Take(StringBuilder b) { var c = b[0]; b.Remove(0, 1); return c; }
    }
}
