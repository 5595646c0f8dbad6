/*
 * Drives InterfaceListener through the files it polls: each test writes an exchange file, then
 * takes the events raised for it, in order, from a blocking queue. The constructor hooks a handler
 * onto three static events of the listener. Each handler turns its call into an object array: the
 * kind ("point", "element" or "version") followed by the call's arguments. Next waits up to five
 * seconds per event, so a silent listener fails the test instead of hanging it. xUnit builds a new
 * instance per test, so the constructor and Dispose bracket every test.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Interface;
using Xunit;

namespace Tests.Common
{
    // The exchange file end to end: ObleRa writes oblera4cad.lse into the temp folder, the listener
    // polls it and raises its events. Each test stops the listener and waits out its last poll.
    public class InterfaceListenerTests : IDisposable
    {
        /// <summary>
        /// The default exchange file; the last test points the listener at other files through the
        /// settings.
        /// </summary>
        static readonly string LseFile = Path.Combine(Path.GetTempPath(), "oblera4cad.lse");
        readonly SettingsFile settings = new SettingsFile(null);
        readonly BlockingCollection<object[]> events = new BlockingCollection<object[]>();
        /// <summary>
        /// The handlers are kept in fields because removing an event handler needs the same
        /// delegate that was added; a fresh lambda in Dispose would leave these attached.
        /// </summary>
        readonly Action<string, LSEElement> onPoint;
        readonly Action<LSEElement> onElement;
        readonly Action<decimal, decimal> onNewVersion;

        public InterfaceListenerTests()
        {
            Tests.Plugin.Viewer.Reset();
            onPoint = (p, e) => events.Add(new object[] { "point", p, e });
            onElement = e => events.Add(new object[] { "element", e });
            onNewVersion = (v, c) => events.Add(new object[] { "version", v, c });
            InterfaceListener.OnUseNewVersion += onNewVersion;
            InterfaceListener.OnPointPicked += onPoint;
            InterfaceListener.OnNewElement += onElement;
        }

        public void Dispose()
        {
            InterfaceListener.OnPointPicked -= onPoint;
            InterfaceListener.OnNewElement -= onElement;
            InterfaceListener.OnUseNewVersion -= onNewVersion;
            InterfaceListener.Stop(true);
            Thread.Sleep(700);
            // File.Delete does not throw when the file is missing, which is the normal case once
            // the listener has read and removed it.
            File.Delete(LseFile);
            settings.Dispose();
        }

        // Written beside and moved in, as a whole, so the listener never reads half a file.
        static void Write(string path, string content)
        {
            var tmp = path + ".part";
            File.WriteAllText(tmp, content);
            // File.Move throws when the target exists, so an old copy is deleted first.
            File.Delete(path);
            File.Move(tmp, path);
        }

        object[] Next()
        {
            Assert.True(events.TryTake(out var e, 5000), "no event from the listener");
            return e;
        }

        [Fact]
        public void PickedPointAndFinishedElementAreRaised()
        {
            Write(LseFile,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LSE version=\"4.0\"><Elements>" +
                "<Element type=\"point\" uuid=\"p-1\"><Geometry><Shape><Point3d id=\"1\" u=\"0\" v=\"0\">1.5 2.5 3.5</Point3d></Shape>" +
                "<Origin3d>0 0 10</Origin3d></Geometry></Element>" +
                "<Element type=\"section\" name=\"S1\" uuid=\"s-1\" time=\"1700000000\" cadlayer=\"L1\"><Process status=\"Done\">" +
                "<References><FilePath>/data/s1/section.lse</FilePath></References></Process>" +
                "<Geometry><Controls><Point3d>0 0 1</Point3d><Point3d>1 0 1</Point3d></Controls></Geometry>" +
                "<Export unit=\"m\" /></Element>" +
                "</Elements></LSE>");

            var point = Next();
            Assert.Equal("point", point[0]);
            Assert.Equal("1.5 2.5 3.5", point[1]);
            var pe = (LSEElement)point[2];
            Assert.Equal("p-1", pe.name);
            Assert.Equal("0 0 10", pe.Geometry.Origin3d);

            var section = (LSEElement)Next()[1];
            Assert.Equal("S1", section.name);
            // In version 4 files, a finished element's file paths sit in Process/References as a
            // list, and its control points sit in Geometry/Controls.
            Assert.Equal("/data/s1/section.lse", section.Process.References.FilePath[0].Value);
            Assert.Equal("1 0 1", section.Geometry.Controls.Point3d[1].Value);
            Assert.Equal("m", section.Export.unit);
            Assert.Equal("L1", section.cadlayer);
            Assert.Equal(4.0m, InterfaceListener.LSE_VERSION);
            // Both events have arrived by now, and the listener must also have removed the file it
            // read.
            Assert.False(File.Exists(LseFile));
        }

        // Unfinished, status-less and unknown elements are skipped, the rest of the file goes on;
        // up to version 3.3 elements sit in Annotation and a point is the element's Point3d text.
        [Fact]
        public void UnfinishedOrUnknownElementsAreSkippedAndOldFilesRead()
        {
            Write(LseFile,
                "<LSE version=\"4.0\"><Elements>" +
                "<Element type=\"section\" uuid=\"a\"><Process status=\"running\" /></Element>" +
                "<Element type=\"mesh\" uuid=\"b\"><Process /></Element>" +
                "<Element type=\"wall\" uuid=\"c\"><Process status=\"done\" /></Element>" +
                "<Element type=\"layout\" uuid=\"d\" />" +
                "</Elements></LSE>");

            var e = Next();
            Assert.Equal("element", e[0]);
            // Only d comes through: a is still running, b has a Process with no status, and c is
            // of an unknown type, while d, with no Process at all, counts as ready.
            Assert.Equal("d", ((LSEElement)e[1]).uuid);

            Write(LseFile,
                "<LSE version=\"3.3\"><Annotation>" +
                "<Element type=\"point\" name=\"P7\" uuid=\"q\"><Point3d>4 5 6</Point3d></Element>" +
                "<Element type=\"cloudexport\" uuid=\"r\"><Process status=\"done\"><FilePath>/data/c.e57</FilePath></Process></Element>" +
                "</Annotation></LSE>");

            var p = Next();
            Assert.Equal("4 5 6", p[1]);
            Assert.Equal("P7", ((LSEElement)p[2]).name);
            // In a 3.3 file, a cloudexport keeps a single FilePath directly in Process, not a list
            // under References.
            Assert.Equal("/data/c.e57", ((LSEElement)Next()[1]).Process.FilePath.Value);
            Assert.Equal(3.3m, InterfaceListener.LSE_VERSION);
            Assert.Empty(events);
        }

        [Fact]
        public void NewerVersionWarnsAndStillDelivers()
        {
            Write(LseFile,
                "<LSE version=\"4.5\"><Elements><Element type=\"point\" uuid=\"n\"><Geometry><Shape>" +
                "<Point3d>7 8 9</Point3d></Shape></Geometry></Element></Elements></LSE>");

            // The warning comes first, carrying the file's version and 4.0; the first test shows
            // that a 4.0 file raises none, and the point from the same file still follows.
            Assert.Equal(new object[] { "version", 4.5m, 4.0m }, Next());
            Assert.Equal("7 8 9", Next()[1]);
        }

        // Settings are read on every poll: a set path replaces the temp file, and with the ObleRa
        // protocol off the FLEXI file's whole text is the point.
        [Fact]
        public void SettingsChooseTheFileAndProtocol()
        {
            var setPath = Path.Combine(Path.GetTempPath(), "h2-set-path.lse");
            TELRINEXSettings.WriteSettings(new SettingInfo { ObleRaProtocol = true, InterfacePath = setPath });
            Write(setPath, "<LSE version=\"4.0\"><Elements><Element type=\"point\" uuid=\"s\"><Geometry><Shape>" +
                "<Point3d>1 1 1</Point3d></Shape></Geometry></Element></Elements></LSE>");
            Assert.Equal("1 1 1", Next()[1]);
            Assert.False(File.Exists(setPath));

            var flexi = Path.Combine(Path.GetTempPath(), "flexijet.tmp");
            TELRINEXSettings.WriteSettings(new SettingInfo { ObleRaProtocol = false });
            Write(flexi, "12.5;3;4\n");
            var p = Next();
            // The written text ends in a line feed but the point does not, and with no LSE element
            // behind it the third item is null.
            Assert.Equal("12.5;3;4", p[1]);
            Assert.Null(p[2]);
            Assert.False(File.Exists(flexi));
        }
    }
}
