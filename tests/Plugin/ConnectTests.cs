using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using ELNERIO.Command;
using Tests.Common;
using Tests.Host;
using Xunit;

namespace Tests.Plugin
{
    // CONNECT hands each pick from the viewer to the running command as typed coordinates,
    // shaped by the ribbon's toggles (WPF: their handlers are called as the ribbon calls them).
    public class ConnectTests : IDisposable
    {
        readonly SettingsFile settings = new SettingsFile(null);

        public ConnectTests()
        {
            Viewer.Reset();
            Viewer.Quiet();
            CONNECT_OBLERA._Is_LockOrFixX = CONNECT_OBLERA._Is_LockOrFixY = CONNECT_OBLERA._Is_LockOrFixZ = false;
            CONNECT_OBLERA._SetZ = CONNECT_OBLERA._Is_2D = CONNECT_OBLERA.P_XY_Z = false;
            CONNECT_OBLERA.Z_Coordinate = 0;
            CONNECT_OBLERA.LockOrFix = LockOrFix.Lock;
            typeof(CONNECT_OBLERA).GetField("count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0u);
        }

        public void Dispose()
        {
            // Under Mono the ribbon's connect button is missing (WPF), so the label change throws
            // after the listener is already let go.
            try { CONNECT_OBLERA.Disconnect(); } catch (NullReferenceException) { }
            Viewer.Reset();
            settings.Dispose();
        }

        // A ribbon toggle's CheckState change; other property changes leave the mode alone.
        static Action Toggle(string handler, string property = "CheckState") => () =>
            typeof(ELNERIO.App).Assembly.GetType("ELNERIO.Buttons").GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { null, new PropertyChangedEventArgs(property) });

        // Each pick is typed into the running command until CONNECT is run again.
        [Fact]
        public void PicksAreTypedIntoTheCommandUntilDisconnected()
        {
            var lines = HostRun.RunLicensed("ObleRa_CONNECT_OBLERA", "LINE", Viewer.Pick("1.5 -2.5 3.25", "4 5 6"), "",
                "ObleRa_CONNECT_OBLERA", "LINE", Viewer.Pick("7 8 9"), "");

            Assert.Contains("Oblera Connected", lines);
            Assert.Contains("LINE: 1.5,-2.5,3.25", lines);
            Assert.Contains("LINE: 4,5,6", lines);
            Assert.Contains("Oblera Disconnected", lines);
            Assert.DoesNotContain(lines, l => l.Contains("7,8"));
        }

        // Lock puts the toggled axes to 0; a decimal comma of the current culture never reaches
        // the command line, where the comma parts the coordinates.
        [Fact]
        public void LockModeZeroesEachToggledAxis()
        {
            var culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                var lines = HostRun.RunLicensed("ObleRa_FIX_MODE", "ObleRa_LOCK_MODE", "ObleRa_CONNECT_OBLERA", "LINE",
                    Toggle("btnLockX_PropertyChanged"), Toggle("btnLockY_PropertyChanged", "Text"), Viewer.Pick("1.5 2 3"),
                    Toggle("btnLockY_PropertyChanged"), Viewer.Pick("1.5 2 3"),
                    Toggle("btnLockX_PropertyChanged"), Toggle("btnLockY_PropertyChanged"), Toggle("btnLockZ_PropertyChanged"), Viewer.Pick("1.5 2 3"), "");

                Assert.Contains("LINE: 0,2,3", lines);
                Assert.Contains("LINE: 0,0,3", lines);
                Assert.Contains("LINE: 1.5,2,0", lines);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }

        // Fix keeps an axis at its first pick after the toggle; switching the mode forgets it.
        [Fact]
        public void FixModeKeepsTheFirstPickedValuePerAxis()
        {
            var lines = HostRun.RunLicensed("ObleRa_FIX_MODE", "ObleRa_CONNECT_OBLERA", "LINE",
                Toggle("btnLockX_PropertyChanged"), Viewer.Pick("12.3 1 1", "40 2 2"),
                Toggle("btnLockY_PropertyChanged"), Toggle("btnLockZ_PropertyChanged"), Viewer.Pick("5 6 7", "8 9 10"), "",
                "ObleRa_LOCK_MODE", "ObleRa_FIX_MODE", "LINE", Viewer.Pick("20 21 22", "1 1 1"), "");

            Assert.Contains("Set X fixed is:12.3", lines);
            Assert.Equal(new[] { "LINE: 12.3,1,1", "LINE: 12.3,2,2", "LINE: 12.3,6,7", "LINE: 12.3,6,7", "LINE: 20,21,22", "LINE: 20,21,22" },
                lines.FindAll(l => l.StartsWith("LINE: ") && l.Length > 6));
        }

        // Set Z (the height from SET_Z) overrides the Z of a pick, 2D sends X,Y only, XY-then-Z
        // takes X,Y from a top-view pick and Z from the next; Set Z off forgets the height.
        [Fact]
        public void SetZTwoDAndXYThenZShapeThePoint()
        {
            var lines = HostRun.RunLicensed("ObleRa_CONNECT_OBLERA", Toggle("btnSetZ_PropertyChanged"), "ObleRa_SET_Z", "2.75", "LINE",
                Viewer.Pick("1 2 3"), Toggle("btnSetZ_PropertyChanged"), Toggle("btn2D_PropertyChanged"), Viewer.Pick("4 5 6"),
                Toggle("btn2D_PropertyChanged"), Toggle("btnP_XY_Z_PropertyChanged"), Viewer.Pick("3 4 9", "7 8 2"), "");

            Assert.Contains("Enter Z coordinate: 2.75", lines);
            Assert.Contains("Z is set to:2.75", lines);
            Assert.Equal(new[] { "LINE: 1,2,2.75", "LINE: 4,5", "LINE: 3,4,2" }, lines.FindAll(l => l.StartsWith("LINE: ") && l.Length > 6));
            Assert.Equal(0, CONNECT_OBLERA.Z_Coordinate);
        }

        // SET_Z reads a decimal comma as a point; a third part is dropped, text that is no number
        // keeps the height, and while Set Z is off it asks nothing.
        [Fact]
        public void SetZReadsADecimalComma()
        {
            var heights = new System.Collections.Generic.List<double>();
            Action height = () => heights.Add(CONNECT_OBLERA.Z_Coordinate);
            var lines = HostRun.RunLicensed("ObleRa_SET_Z", height, Toggle("btnSetZ_PropertyChanged"),
                "ObleRa_SET_Z", "1,5", height, "ObleRa_SET_Z", "-2,25,7", height, "ObleRa_SET_Z", "high", height);

            Assert.Equal(new[] { 0, 1.5, -2.25, -2.25 }, heights);
            Assert.Equal(3, lines.FindAll(l => l.StartsWith("Enter Z coordinate:")).Count);
        }

        // A running -MTEXT takes the Z rounded to 4 places; BOX takes corner, corner, height, with
        // a decimal point on a comma-decimal culture too.
        [Fact]
        public void MTextAndBoxTakeTheirParts()
        {
            var culture = CultureInfo.DefaultThreadCurrentCulture;
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                var lines = HostRun.RunLicensed("ObleRa_CONNECT_OBLERA", "-MTEXT", Viewer.Pick("1 2 12.00004"),
                    "BOX", Viewer.Pick("1.5 2 3", "4 5.5 6", "7 8 9.25"), "");

                Assert.Contains("-MTEXT: 12", lines);
                Assert.Equal(new[] { "BOX: 1.5,2", "BOX: 4,5.5", "BOX: 9.25" }, lines.FindAll(l => l.StartsWith("BOX: ") && l.Length > 5));
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }
    }
}
