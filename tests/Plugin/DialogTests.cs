using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELNERIO.Clss;
using ELNERIO.Views;
using PCViews;
using Tests.Common;
using Tests.Host;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace Tests.Plugin
{
    // Markers and model lines from picks, while the plug-in's dialog is open.
    public class DialogTests : IDisposable
    {
        static readonly string LinesOptions = Path.Combine(Path.GetDirectoryName(typeof(ModelLinesCreation).Assembly.Location), "Resources", "~data6.dat");
        readonly SettingsFile settings = new SettingsFile(null);
        readonly string linesOptions = File.Exists(LinesOptions) ? File.ReadAllText(LinesOptions) : null;
        readonly Queue<Action<Form>> onDialog = new Queue<Action<Form>>();

        public DialogTests()
        {
            Viewer.Reset();
            Viewer.Quiet();
            // Pairs, not a chain: the line dialog starts without saved options.
            File.Delete(LinesOptions);
            ZwCADHost.Host.DialogShown = f => onDialog.Dequeue()(f);
        }

        public void Dispose()
        {
            Viewer.Reset();
            if (linesOptions == null) File.Delete(LinesOptions); else File.WriteAllText(LinesOptions, linesOptions);
            settings.Dispose();
        }

        static T Field<T>(Form f, string name) =>
            (T)f.GetType().BaseType.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        // Types the handles of model space entities, as the user picks them.
        static Action PickEntities(Func<List<Entity>, IEnumerable<Entity>> which) => () =>
        {
            var db = HostApplicationServices.WorkingDatabase;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var picked = which(UtilsBricsCAD.GetEntities<Entity>(tr, db).ToList()).Select(e => HostRun.Handle(e.ObjectId));
                Application.DocumentManager.MdiActiveDocument.SendStringToExecute(string.Join(" ", picked) + " ", true, false, true);
            }
        };

        static string[] Added(List<string> lines, string type) =>
            lines.Where(l => l.StartsWith("Added " + type + " ")).Select(l => l.Substring(l.IndexOf(':') + 2)).ToArray();

        // CREATE_MARKER places a point at each pick; its style button closes the dialog and
        // starts the host's point style command, then the marker command again. CONNECT_MARKER
        // refuses what is no marker and joins two markers with a blue line. (The host takes a
        // typed line end right after a sent "\r" as part of it: hence two empty inputs.)
        [Fact]
        public void MarkersAreCreatedAtPicksAndConnected()
        {
            string log = null;
            onDialog.Enqueue(f => { Viewer.Pick("1 2 3", "4 5 6")(); log = Field<RichTextBox>(f, "rtbCommands").Text; f.Close(); });
            onDialog.Enqueue(f => Field<Button>(f, "btnMarkerStyle").PerformClick());
            var lines = HostRun.RunLicensed("3DFACE", "0,0,0", "1,0,0", "0,1,0", "", "ObleRa_CREATE_MARKER", "ObleRa_CREATE_MARKER", "", "",
                "ObleRa_CONNECT_MARKER", PickEntities(all => all.Where(e => !(e is DBPoint)).Concat(all.OfType<DBPoint>())));

            Assert.Equal(new[] { "at (1,2,3), layer 0, color BYLAYER", "at (4,5,6), layer 0, color BYLAYER" }, Added(lines, "POINT"));
            Assert.Contains("Marker created", log);
            Assert.Contains("Command: _DDPTYPE", lines);
            Assert.Contains("_DDPTYPE: ObleRa_CREATE_MARKER", lines);
            Assert.Contains("The selection is not a marker.", lines);
            Assert.Equal(new[] { "(1,2,3) to (4,5,6), layer 0, color 0,0,255" }, Added(lines, "LINE"));
        }

        // Without a chain each two picks make a line; with the chain each pick after the first
        // joins the one before. The line type button sends the host's LT, then the command.
        [Fact]
        public void ModelLinesComeInPairsOrAsAChain()
        {
            onDialog.Enqueue(f =>
            {
                Viewer.Pick("0 0 0", "1 0 0", "5 5 5", "6 5 5")();
                Field<CheckBox>(f, "cbxChain").Checked = true;
                Viewer.Pick("0 9 0", "1 9 0", "1 8 0")();
                Field<Button>(f, "btnLineType").PerformClick();
            });
            var lines = HostRun.RunLicensed("ObleRa_CREATE_MODELLINE", "");

            Assert.Equal(new[] { "(0,0,0) to (1,0,0)", "(5,5,5) to (6,5,5)", "(0,9,0) to (1,9,0)", "(1,9,0) to (1,8,0)" },
                Added(lines, "LINE").Select(l => l.Substring(0, l.IndexOf(", layer"))));
            Assert.Contains("Command: _LT", lines);
            Assert.Contains("_LT: ObleRa_CREATE_MODELLINE", lines);
            Assert.Equal("True", File.ReadAllLines(LinesOptions)[0]);
        }

        // The chain flag and the line type saved by an earlier run are restored, and stay saved.
        [Fact]
        public void SavedLineOptionsAreRestored()
        {
            File.WriteAllLines(LinesOptions, new[] { "True", "Continuous-Solid line" });
            string shown = null;
            onDialog.Enqueue(f => { shown = Field<CheckBox>(f, "cbxChain").Checked + " " + Field<ComboBox>(f, "cbLineType").Text; f.Close(); });
            HostRun.RunLicensed("ObleRa_CREATE_MODELLINE");

            Assert.Equal("True Continuous-Solid line", shown);
            Assert.Equal(new[] { "True", "Continuous-Solid line" }, File.ReadAllLines(LinesOptions));
        }

        // Onto a face: the picked 3DFACE's plane takes every point along its normal. A cancelled
        // face pick or plane dialog ends the command before the line dialog.
        [Fact]
        public void ModelLinesAreProjectedOntoAPickedFace()
        {
            onDialog.Enqueue(f => Field<Button>(f, "btnOK").PerformClick());
            onDialog.Enqueue(f => { Viewer.Pick("0 0 2", "1 2 0")(); f.Close(); });
            onDialog.Enqueue(f => Field<Button>(f, "btnOK").PerformClick());
            onDialog.Enqueue(f => Field<Button>(f, "btnCancel").PerformClick());
            var lines = HostRun.RunLicensed("3DFACE", "0,0,0", "1,0,0", "0,1,1", "",
                "ObleRa_CREATE_MODELLINE_PROJECTION", PickEntities(all => all),
                "ObleRa_CREATE_MODELLINE_PROJECTION", "", "ObleRa_CREATE_MODELLINE_PROJECTION");

            Assert.Equal(new[] { "(0,1,1) to (1,1,1), layer 0, color 0,0,255" }, Added(lines, "LINE"));
            Assert.Single(lines, "Dialog: ModelLinesCreation");
            Assert.Equal(3, lines.Count(l => l == "Dialog: PlaneSelection"));
        }

        // By three points: each three picks get markers and are joined as a triangle.
        [Fact]
        public void ThreePointsGetMarkersAndATriangle()
        {
            onDialog.Enqueue(f => { Field<RadioButton>(f, "rbtn3Points").Checked = true; Field<Button>(f, "btnOK").PerformClick(); });
            onDialog.Enqueue(f => { Viewer.Pick("0 0 0", "4 0 0", "0 3 1", "1 1 1", "2 1 1", "1 2 1")(); f.Close(); });
            var lines = HostRun.RunLicensed("ObleRa_CREATE_MODELLINE_PROJECTION");

            Assert.Equal(new[] { "at (0,0,0)", "at (4,0,0)", "at (0,3,1)", "at (1,1,1)", "at (2,1,1)", "at (1,2,1)" },
                Added(lines, "POINT").Select(l => l.Substring(0, l.IndexOf(", layer"))));
            Assert.Equal(new[] { "(0,0,0) to (4,0,0)", "(4,0,0) to (0,3,1)", "(0,3,1) to (0,0,0)", "(1,1,1) to (2,1,1)", "(2,1,1) to (1,2,1)", "(1,2,1) to (1,1,1)" },
                Added(lines, "LINE").Select(l => l.Substring(0, l.IndexOf(", layer"))));
        }
    }
}
