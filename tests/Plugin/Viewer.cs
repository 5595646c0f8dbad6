using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;

namespace Tests.Plugin
{
    /// <summary>
    /// The viewer's side of the exchange file: ObleRa writes oblera4cad.lse into the temp folder
    /// (no settings file: the ObleRa protocol, no set path) and the plug-in's listener reads it.
    /// </summary>
    internal static class Viewer
    {
        internal static readonly string LseFile = Path.Combine(Path.GetTempPath(), "oblera4cad.lse");

        /// <summary>Picks, as ObleRa 4.0 writes them; each waits until the listener handed it on.</summary>
        internal static Action Pick(params string[] points) => () =>
        {
            var xml = "";
            foreach (var p in points)
                xml += "<Element type=\"point\" uuid=\"" + Guid.NewGuid() + "\"><Geometry><Shape><Point3d>" + p + "</Point3d></Shape>" +
                       "<Origin3d>" + p.Substring(0, p.LastIndexOf(' ')) + " 100</Origin3d></Geometry></Element>";
            int seen = 0;
            Action<string, LSEElement> count = (s, e) => Interlocked.Increment(ref seen);
            InterfaceListener.OnPointPicked += count;
            Write(xml);
            Pump(() => seen >= points.Length);
            InterfaceListener.OnPointPicked -= count;
            Settle();
        };

        /// <summary>Sends the elements and gives each one the listener hands on; up to version 3.3
        /// they sit in Annotation.</summary>
        internal static LSEElement[] Send(int count, string elementsXml, string version = "4.0")
        {
            var got = new System.Collections.Generic.List<LSEElement>();
            Action<LSEElement> take = e => { lock (got) got.Add(e); };
            InterfaceListener.OnNewElement += take;
            Write(elementsXml, version);
            Pump(() => { lock (got) return got.Count >= count; });
            InterfaceListener.OnNewElement -= take;
            Settle();
            return got.ToArray();
        }

        /// <summary>Where the last handler let go and so stopped the listener, waits out its poll:
        /// a listener started again before that would run a second loop beside the first.</summary>
        static void Settle()
        {
            if (!(bool)typeof(InterfaceListener).GetField("isRunning", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))
                Thread.Sleep(700);
        }

        static void Write(string elementsXml, string version = "4.0")
        {
            var tmp = LseFile + ".part";
            var rows = version == "4.0" ? "Elements" : "Annotation";
            File.WriteAllText(tmp, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LSE version=\"" + version + "\"><" + rows + ">" + elementsXml + "</" + rows + "></LSE>");
            File.Delete(LseFile);
            File.Move(tmp, LseFile);
        }

        internal static void Pump(Func<bool> done, int ms = 30000)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(20); }
            if (!done()) throw new TimeoutException("the listener handed nothing on");
        }

        /// <summary>Settings with the sound off (under Mono with no sound card a played sound keeps a
        /// thread busy for good): the defaults otherwise (ObleRa protocol, UCS built).</summary>
        internal static void Quiet()
        {
            TELRINEXSettings.WriteSettings(new SettingInfo { Language = "English", Presicion = 1, Angle = 2, PlaySound = false, BuildUCSOption = true, ObleRaProtocol = true, ImportAsDwg = true });
        }

        /// <summary>Lets go of every handler that an earlier test left on the listener (a form
        /// disposed without closing keeps its own), stops the listener, waits out its last poll and
        /// leaves no file and no form behind.</summary>
        internal static void Reset()
        {
            foreach (var name in new[] { "_OnPointPicked", "_OnNewElement", "OnUseNewVersion" })
                typeof(InterfaceListener).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            InterfaceListener.SynchronizingObject = null;
            InterfaceListener.Stop(true);
            Thread.Sleep(700);
            File.Delete(LseFile);
            ZwCADHost.Host.DialogShown = null;
        }
    }
}
