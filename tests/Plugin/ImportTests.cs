using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ELNERIO.Clss._4CAD;
using ELNERIO.Views;
using TELRINEX.Common.Interface;
using Tests.Common;
using Tests.Host;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;

namespace Tests.Plugin
{
    // Finished elements come from the viewer through the exchange file; the element
    // panel (WPF) hands each to ObleRaCommandProcessor.Insert, and later to Delete.
    public class ImportTests : IDisposable
    {
        readonly SettingsFile settings = new SettingsFile(null);
        readonly string dir = Path.Combine(Path.GetTempPath(), "h3-import-" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Viewer.Reset();
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            FrmSettings.ImpAsDwg = true;
            Viewer.Reset();
            Directory.Delete(dir, true);
            settings.Dispose();
        }

        // Inserts every element, runs the actions in between, then deletes the elements named.
        static List<string> InsertThenDelete(string elementsXml, int count, int[] delete, params Action[] between)
        {
            LSEElement[] elements = null;
            var inputs = new List<object> { (Action)(() => { elements = Viewer.Send(count, elementsXml); foreach (var e in elements) ObleRaCommandProcessor.Insert(e); }) };
            inputs.AddRange(between);
            inputs.Add((Action)(() => { foreach (var i in delete) ObleRaCommandProcessor.Delete(elements[i]); }));
            inputs.Add("MARK");
            return HostRun.RunLicensed(inputs.ToArray());
        }

        static string Element(string type, string name, string file, string geometry, string export = "") =>
            "<Element type=\"" + type + "\" name=\"" + name + "\" uuid=\"u-" + name + "\"><Process status=\"done\"><References><FilePath>" + file +
            "</FilePath></References></Process><Geometry>" + geometry + "</Geometry>" + export + "</Element>";

        // Control points +X, -X, +Y, -Y, +Z, -Z; a section's first two differ in Z.
        static string Controls(params string[] points) =>
            "<Controls>" + string.Concat(points.Select(p => "<Point3d>" + p + "</Point3d>")) + "</Controls>";

        // A section or layout export: the descriptor lists the tiles (corners left-bottom,
        // right-bottom, left-upper, right-upper), the tile images and the layout drawing beside it.
        string Export(params string[][] tiles)
        {
            var xml = "<LSE version=\"4.0\"><Sheets><Sheet>";
            for (int i = 0; i < tiles.Length; i++)
            {
                File.WriteAllBytes(Path.Combine(dir, "t" + i + ".png"), new byte[] { 1 });
                xml += "<Tile id=\"" + i + "\"><FilePath>t" + i + ".png</FilePath><CornerLeftUpper>" + tiles[i][2] + "</CornerLeftUpper><CornerLeftBottom>" + tiles[i][0] +
                       "</CornerLeftBottom><CornerRightUpper>" + tiles[i][3] + "</CornerRightUpper><CornerRightBottom>" + tiles[i][1] + "</CornerRightBottom></Tile>";
            }
            File.WriteAllText(Path.Combine(dir, "section.lse"), xml + "</Sheet></Sheets></LSE>");
            File.WriteAllText(Path.Combine(dir, "section_layout.dwg"), "AC1032");
            return Path.Combine(dir, "section.lse");
        }

        static int Index(List<string> lines, string start) => lines.FindIndex(l => l.StartsWith(start));

        // As DWG (the default): the layout drawing beside the descriptor is attached as an xref
        // and inserted centred between the +/- extents; a UCS named after the descriptor takes
        // the lowest tile corner and the first tile's edges, also after a section was imported
        // as images. Delete detaches the xref.
        [Fact]
        public void LayoutIsAttachedAsDwgXrefWithUcsAndDetached()
        {
            typeof(SectionImport).GetField("isSection", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            var file = Export(new[] { "13 20 0", "16 20 0", "13 22 0", "16 22 4" }, new[] { "10 21 0", "13 21 0", "10 23 0", "13 23 0" });
            var lines = InsertThenDelete(Element("layout", "L1", file, Controls("2 0 0", "-2 0 0", "0 10 0", "0 -4 0", "0 0 3", "0 0 -1")), 1, new[] { 0 });

            var xref = lines.Single(l => l.StartsWith("Added XREF")).Split(' ')[2].TrimEnd(':');
            Assert.EndsWith("section_layout.dwg", lines[Index(lines, "Added XREF")]);
            Assert.Contains("Added INSERT", lines.Single(l => l.Contains("block section at (0,3,1), scale (1,1,1)")));
            Assert.Contains("Added UCS", lines.Single(l => l.Contains("name section, origin (10,20,4), x-axis (3,0,0), y-axis (0,2,0)")));
            Assert.Contains(lines, l => l.StartsWith("Changed VPORT") && l.EndsWith("icon on at origin"));
            Assert.True(Index(lines, "Detached XREF " + xref) > Index(lines, "Erased INSERT"));
            Assert.True(Index(lines, "Detached XREF") < Index(lines, "Command: MARK"));
        }

        // As images: one image per tile at its left-bottom corner, spanned by its bottom and left
        // edges (a section stands upright), the UCS on the section's plane; Delete erases the
        // tiles' images and their definitions.
        [Fact]
        public void SectionIsPlacedAsImageTilesWithUcsAndErased()
        {
            FrmSettings.ImpAsDwg = false;
            var file = Export(new[] { "10 20 1", "13 21 1", "10 20 3", "13 21 3" }, new[] { "13 21 1", "16 22 1", "13 21 3", "16 22 3" });
            var lines = InsertThenDelete(Element("section", "S1", file, Controls("2 0 0", "-2 0 1", "0 10 0", "0 -4 0", "0 0 3", "0 0 -1")), 1, new[] { 0 });

            var image = lines.Single(l => l.StartsWith("Added IMAGE ") && l.Contains("t0.png, at (10,20,1), width (3,1,0), height (0,0,2)")).Split(' ')[2].TrimEnd(':');
            var def = lines.Single(l => l.StartsWith("Added IMAGEDEF ") && l.EndsWith("t0.png")).Split(' ')[2].TrimEnd(':');
            Assert.Contains(lines, l => l.StartsWith("Added UCS") && l.EndsWith("name section, origin (10,20,1), x-axis (3,1,0), y-axis (0,0,2)"));
            Assert.DoesNotContain(lines, l => l.StartsWith("Added XREF"));
            Assert.Contains("Erased IMAGE " + image, lines);
            Assert.Contains("Erased IMAGEDEF " + def, lines);
            Assert.Equal(2, lines.Count(l => l.StartsWith("Erased IMAGE ")));
        }

        // Up to version 3.3 the extents are named fields, the descriptor's tiles sit in Layer and
        // the path on the process: such a section is placed as images with its UCS, and erased.
        [Fact]
        public void OldFormatSectionIsPlacedAndErased()
        {
            FrmSettings.ImpAsDwg = false;
            var file = Export(new[] { "10 20 1", "13 21 1", "10 20 3", "13 21 3" });
            File.WriteAllText(file, File.ReadAllText(file).Replace("version=\"4.0\"><Sheets><Sheet>", "version=\"3.3\"><Layer>").Replace("</Sheet></Sheets>", "</Layer>"));
            var old = "<Element type=\"section\" name=\"S3\" uuid=\"u-S3\"><Process status=\"done\"><FilePath>" + file + "</FilePath></Process><Geometry>" +
                      "<PX>2 0 0</PX><NX>-2 0 1</NX><PY>0 10 0</PY><NY>0 -4 0</NY><PZ>0 0 3</PZ><NZ>0 0 -1</NZ></Geometry></Element>";
            LSEElement element = null;
            var lines = HostRun.RunLicensed((Action)(() => ObleRaCommandProcessor.Insert(element = Viewer.Send(1, old, "3.3").Single())),
                (Action)(() => ObleRaCommandProcessor.Delete(element)), "MARK");

            var image = lines.Single(l => l.StartsWith("Added IMAGE ") && l.Contains("t0.png, at (10,20,1)")).Split(' ')[2].TrimEnd(':');
            Assert.Contains(lines, l => l.StartsWith("Added UCS") && l.EndsWith("name section, origin (10,20,1), x-axis (3,1,0), y-axis (0,0,2)"));
            Assert.Contains("Erased IMAGE " + image, lines);
        }

        // The point cloud goes to the LISP loader with its unit's code; a type the import does
        // not hand on is named with the list of those it does. Files up to version 3.3 carry the
        // path on the process and no unit: metres. Delete leaves the drawing as is.
        [Fact]
        public void PointCloudIsHandedToTheLispLoader()
        {
            var old = "<Element type=\"cloudexport\" uuid=\"u-C4\"><Process status=\"done\"><FilePath>" + Path.Combine(dir, "old.pts") +
                      "</FilePath></Process><Export unit=\"centimeter\" /></Element>";
            var lines = InsertThenDelete(
                Element("cloudexport", "C1", Path.Combine(dir, "scan \"a\".e57"), "", "<Export unit=\"centimeter\" />") +
                Element("cloudexport", "C2", Path.Combine(dir, "b.LAZ"), "", "<Export unit=\"usft\" />") +
                Element("cloudexport", "C3", Path.Combine(dir, "c.obj"), "", "<Export unit=\"meter\" />") +
                Element("cloudexport", "C5", "C:\\scans\\d.e57", "", "<Export unit=\"yard\" />"), 4, new[] { 0, 1, 2, 3 },
                () => ObleRaCommandProcessor.Insert(Viewer.Send(1, old, "3.3").Single()));

            Assert.Contains("Command: (PC:LoadPCloud \"" + Path.Combine(dir, "scan \\\"a\\\".e57") + "\" \"C\" \"\")", lines);
            Assert.Contains("Command: (PC:LoadPCloud \"" + Path.Combine(dir, "b.LAZ") + "\" \"F\" \"\")", lines);
            Assert.Contains("Command: (PC:LoadPCloud \"" + Path.Combine(dir, "old.pts") + "\" \"E\" \"\")", lines);
            Assert.Contains("Command: (PC:LoadPCloud \"C:\\\\scans\\\\d.e57\" \"Y\" \"\")", lines);
            Assert.Contains("Point Cloud Type not supported: obj", lines);
            Assert.Contains("Supported types: E57, LAS, LAZ, PTS, PTX, XYZ, RCP, RCS", lines);
            Assert.DoesNotContain(lines, l => l.Contains("c.obj\""));
            Assert.DoesNotContain(lines, l => l.StartsWith("Added") || l.StartsWith("Erased"));
        }

        // Each group gets its own layer, current, in the next colour (a real one from the first);
        // its lines are blue and tagged with the group's uuid; a line to a missing point is left
        // out; a group imported again goes on its layer, made current again. Delete erases the
        // group's layer with what lies on it, and only that.
        [Fact]
        public void VectorizerGroupsGetLayersAndAreErasedByLayer()
        {
            var group = "<Point3d id=\"1\">0 0 0</Point3d><Point3d id=\"2\">1 1 0</Point3d><Point3d id=\"3\">2 0 1</Point3d>" +
                        "<Group name=\"g\"><Line pref1=\"1\" pref2=\"2\" uuid=\"l1\" /><Line pref1=\"2\" pref2=\"3\" uuid=\"l2\" /><Line pref1=\"3\" pref2=\"9\" uuid=\"l3\" /></Group>";
            var lines = InsertThenDelete(Element("vectorizergroup", "V1", "", group) + Element("vectorizergroup", "V2", "", group), 2, new[] { 0 },
                () => ObleRaCommandProcessor.Insert(Viewer.Send(1, Element("vectorizergroup", "V1", "", group)).Single()));

            var layer1 = lines.Single(l => l.StartsWith("Added LAYER") && l.Contains("name V1"));
            var layer2 = lines.Single(l => l.StartsWith("Added LAYER") && l.Contains("name V2"));
            Assert.InRange(int.Parse(layer1.Split(' ').Last()), 1, 254);
            Assert.Equal(int.Parse(layer1.Split(' ').Last()) + 1, int.Parse(layer2.Split(' ').Last()));
            Assert.Single(lines, l => l.StartsWith("Added APPID") && l.EndsWith("Vectorizer"));
            var v1 = lines.FindAll(l => l.StartsWith("Added LINE") && l.EndsWith("layer V1, color 0,0,255, xdata 1001:Vectorizer;1000:u-V1"));
            Assert.Equal(4, v1.Count);
            Assert.Contains("(0,0,0) to (1,1,0)", v1[0]);
            Assert.Contains("(1,1,0) to (2,0,1)", v1[1]);
            Assert.Equal(2, lines.Count(l => l.StartsWith("Added LINE") && l.Contains("layer V2,")));
            Assert.Equal(new[] { "Current layer: V1", "Current layer: V2", "Current layer: V1", "Current layer: 0" }, lines.FindAll(l => l.StartsWith("Current layer")));
            Assert.Equal(v1.Select(l => "Erased LINE " + l.Split(' ')[2].TrimEnd(':')).Concat(new[] { "Erased LAYER " + layer1.Split(' ')[2].TrimEnd(':') }),
                lines.FindAll(l => l.StartsWith("Erased")));
        }

        // The merged image spans the bounding box of the outline's u/v; the same file is placed
        // once only; Delete erases the definition and each image of it, a copy made in the
        // drawing too.
        [Fact]
        public void MergedImageSpansTheOutlineAndIsErased()
        {
            File.WriteAllBytes(Path.Combine(dir, "merged.png"), new byte[] { 1 });
            var merger = Element("merger", "M1", Path.Combine(dir, "merged.png"),
                "<Shape><Point3d u=\"5\" v=\"4\">0 0 0</Point3d><Point3d u=\"2\" v=\"1\">0 0 0</Point3d><Point3d u=\"5\" v=\"1\">0 0 0</Point3d></Shape>");
            LSEElement again = null;
            var lines = InsertThenDelete(merger, 1, new[] { 0 }, () => ObleRaCommandProcessor.Insert(again = Viewer.Send(1, merger).Single()), CopyImage("merged.png"));

            var images = lines.FindAll(l => l.StartsWith("Added IMAGE "));
            Assert.EndsWith("merged.png, at (2,1,0), width (3,0,0), height (0,3,0), layer 0, color BYLAYER", images[0]);
            var def = lines.Single(l => l.StartsWith("Added IMAGEDEF ")).Split(' ')[2].TrimEnd(':');
            Assert.Equal(images.Select(l => "Erased IMAGE " + l.Split(' ')[2].TrimEnd(':')).Concat(new[] { "Erased IMAGEDEF " + def }),
                lines.FindAll(l => l.StartsWith("Erased")));
        }

        // A second image of the definition stored under the name, as copying the image in the drawing makes.
        static Action CopyImage(string name) => () =>
        {
            var db = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var dict = (DBDictionary)tr.GetObject(RasterImageDef.GetImageDictionary(db), OpenMode.ForRead);
                var space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                var copy = new RasterImage { ImageDefId = dict.GetAt(name) };
                space.AppendEntity(copy);
                tr.AddNewlyCreatedDBObject(copy, true);
                tr.Commit();
            }
        };
    }
}
