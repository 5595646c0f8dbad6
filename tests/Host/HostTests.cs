using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using ELNERIO.Clss;
using TELRINEX;
using TELRINEX.Common.Clss;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace Tests.Host
{
    public class HostTests
    {
        // The host loads the plug-in and calls Initialize, which names the plug-in and runs
        // down to the ribbon (WPF, absent under Mono: reported, loading goes on); its commands are
        // registered and run behind the licence; Terminate deactivates the licence.
        [Fact]
        public void PluginStartsRunsCommandsAndStops()
        {
            PluginInfo.plugin = "";
            bool validWhileRunning = false;

            var lines = HostRun.RunLicensed((Action)(() => validWhileRunning = LicenseValidator.IsValid), "obleRa_set_z");

            Assert.Equal("4ZWCAD", PluginInfo.plugin);
            Assert.Contains("PresentationCore", lines.Single(l => l.StartsWith("Exception in Initialize of ELNERIO.App")));
            Assert.True(validWhileRunning);
            Assert.Contains("Command: obleRa_set_z", lines);
            Assert.DoesNotContain(lines, l => l.Contains("License is not valid") || l.StartsWith("Exception in command"));
            Assert.False(LicenseValidator.IsValid);

            // An assembly the runtime can't find is taken from the plug-in's folder only under its
            // own name, not from a file whose name begins the requested one.
            var resolve = typeof(ELNERIO.App).GetMethod("MyResolveEventHandler", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, object> resolved = name => resolve.Invoke(new ELNERIO.App(), new object[] { null, new ResolveEventArgs(name + ", Version=4.0.0.0, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51") });
            Assert.Null(resolved("System.Reflection.MetadataLoadContext"));
            Assert.Equal("System.Reflection.Metadata", ((Assembly)resolved("System.Reflection.Metadata")).GetName().Name);
        }

        // ObleRa points are "x y z" in metres, read with the invariant culture whatever the
        // current one; converted, they come out in the drawing's INSUNITS (unchanged while the
        // unit is undefined), and UnitConvert(false) takes them back to metres.
        [Fact]
        public void PointsAreReadInvariantAndConvertedIntoTheDrawingUnit()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var got = new List<Vector3d>();
            try
            {
                HostRun.Run((Action)(() =>
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    got.Add(PointUtil.StringToXYZPoint("1.5 -2.25 3", true));
                    HostApplicationServices.WorkingDatabase.Insunits = UnitsValue.Millimeters;
                    got.Add(PointUtil.StringToXYZPoint("1.5 -2.25 3", true));
                    got.Add(PointUtil.StringToXYZPoint("1.5 -2.25 3", false));
                    got.Add(PointUtil.UnitConvert(got[1], false));
                    HostApplicationServices.WorkingDatabase.Insunits = UnitsValue.Feet;
                    got.Add(PointUtil.StringToXYZPoint("0.3048 0 0", true));
                }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            AssertPoint(1.5, -2.25, 3, got[0]);
            AssertPoint(1500, -2250, 3000, got[1]);
            AssertPoint(1.5, -2.25, 3, got[2]);
            AssertPoint(1.5, -2.25, 3, got[3]);
            AssertPoint(1, 0, 0, got[4]);
        }

        // XY-then-Z takes its first pick only from a top view: the view origin straight above
        // the point, X and Y equal within a millimetre.
        [Theory]
        [InlineData("1 2 0", "1 2 10", true)]
        [InlineData("1 2 0", "1.0005 1.9995 10", true)]
        [InlineData("1 2 0", "1.01 2 10", false)]
        [InlineData("1 2 0", "1 2.01 10", false)]
        [InlineData("1 2 5", "1 2 0", false)]
        public void TopViewPickNeedsTheOriginStraightAbove(string point, string origin, bool topView)
        {
            Assert.Equal(topView, PointUtil.isPointFromTopView(point, origin));
        }

        // Projection moves a point along the plane's normal onto the plane: the plane z = x
        // takes (2,0,0) to (1,0,1); a point on the plane stays.
        [Fact]
        public void ProjectOntoIsOrthogonal()
        {
            var plane = new Plane(new Point3d(0, 5, 0), new Vector3d(-1, 0, 1));

            AssertPoint(1, 0, 1, UtilsBricsCAD.ProjectOnto(plane, new Point3d(2, 0, 0)));
            AssertPoint(3, 7, 3, UtilsBricsCAD.ProjectOnto(plane, new Point3d(3, 7, 3)));
        }

        // The face pick of ObleRa_CREATE_MODELLINE_PROJECTION: a marker is refused with the reject message, the
        // picked 3DFACE gives the plane the points are projected onto, and an empty input
        // cancels to null.
        [Fact]
        public void PickFaceTakesOnlyAFace()
        {
            ZwSoft.ZwCAD.DatabaseServices.Entity face = null, cancelled = null;
            var lines = HostRun.Run("3DFACE 0,0,0 1,0,0 0,1,1", "", (Action)(() =>
            {
                UtilsBricsCAD.CreateMarker(new List<string> { "0 0 5" });
                var db = HostApplicationServices.WorkingDatabase;
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var marker = UtilsBricsCAD.GetEntities<DBPoint>(tr, db).Single().ObjectId;
                    var faceId = UtilsBricsCAD.GetEntities<ZwSoft.ZwCAD.DatabaseServices.Entity>(tr, db).First().ObjectId;
                    Application.DocumentManager.MdiActiveDocument.SendStringToExecute(HostRun.Handle(marker) + " " + HostRun.Handle(faceId) + "\n", true, false, true);
                }
                face = UtilsBricsCAD.PickFace();
                cancelled = UtilsBricsCAD.PickFace();
            }), "");

            Assert.Contains("The selection is not a face.", lines);
            Assert.IsType<Face>(face);
            AssertPoint(0, 2.5, 2.5, UtilsBricsCAD.ProjectOnto(face.GetPlane(), new Point3d(0, 0, 5)));
            Assert.Null(cancelled);
        }

        static void AssertPoint(double x, double y, double z, Vector3d v)
        {
            AssertPoint(x, y, z, new Point3d(v.X, v.Y, v.Z));
        }

        static void AssertPoint(double x, double y, double z, Point3d p)
        {
            Assert.Equal(x, p.X, 4);
            Assert.Equal(y, p.Y, 4);
            Assert.Equal(z, p.Z, 4);
        }
    }
}
