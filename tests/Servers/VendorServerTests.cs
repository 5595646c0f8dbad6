using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Packages;
using TELRINEX.Common.Statistic;
using TELRINEX.Common.Version;
using Tests.Common;
using Xunit;

namespace Tests.Servers
{
    // Update check and statistics upload against the vendor-server stand-in.
    public class VendorServerTests : IDisposable
    {
        static readonly FieldInfo Subscribers = typeof(UpdateChecker).GetField("OnNewVersion", BindingFlags.Static | BindingFlags.NonPublic);
        readonly object subscribersBefore = Subscribers.GetValue(null);
        LSEPackages announced;

        public VendorServerTests()
        {
            // A host run before leaves the plug-in's handler subscribed (Terminate keeps it), which would show
            // FrmUpdateInfo modally: here the event has this test's handler alone
            Subscribers.SetValue(null, (Action<LSEPackages>)(pkg => announced = pkg));
        }

        public void Dispose()
        {
            Subscribers.SetValue(null, subscribersBefore);
        }

        // Starts the check as the plug-in does at start, after a last check on the given day
        void StartCheck(DateTime lastCheck)
        {
            announced = null;
            var settings = TELRINEXSettings.ReadSettings();
            settings.LastUpdateCheck = lastCheck;
            TELRINEXSettings.WriteSettings(settings);
            UpdateChecker.Check4Update(PluginInfo.PC4ZWCAD);
        }

        // Runs a check to its end (it records the day) and gives the package announced, if any
        LSEPackages Check()
        {
            StartCheck(DateTime.MinValue);
            for (int i = 0; i < 100 && TELRINEXSettings.ReadSettings().LastUpdateCheck != DateTime.Today; i++)
                Thread.Sleep(100);
            Assert.Equal(DateTime.Today, TELRINEXSettings.ReadSettings().LastUpdateCheck);
            return announced;
        }

        [Fact]
        public void UpdateCheckAnnouncesNewerPackageOnly()
        {
            using (new SettingsFile(null))
            using (var server = StandIn.VendorServer())
            {
                // packages.xml as shipped: 4ZWCAD newer than the plug-in's 2.1.0.0
                var newer = Check();
                Assert.NotNull(newer);
                Assert.Equal("4ZWCAD", newer.application);
                Assert.True(new Version(newer.version.ToString(CultureInfo.InvariantCulture) + ".0." + newer.revision) > VersionInfo.GetVersion("4ZWCAD"));

                // The same package at the plug-in's own version: nothing announced
                string file = Path.Combine(server.Folder, "packages.xml");
                var lse = Serializer.Deserialize<LSE>(File.ReadAllText(file));
                var own = lse.Packages.Single(p => p.application == "4ZWCAD");
                var current = VersionInfo.GetVersion("4ZWCAD");
                own.version = decimal.Parse(current.Major + "." + current.Minor, CultureInfo.InvariantCulture);
                own.revision = current.Revision;
                File.WriteAllText(file, Serializer.Serialize(lse));
                Assert.Null(Check());
            }
        }

        // Within seven days of the last check nothing is asked; a failed check records no day, so the next start asks again
        [Fact]
        public void UpdateCheckSkipsWithinSevenDaysAndRetriesAfterAFailure()
        {
            using (new SettingsFile(null))
            using (var server = StandIn.VendorServer())
            {
                StartCheck(DateTime.Today.AddDays(-6));
                Thread.Sleep(1500);
                Assert.Null(announced);
                Assert.Equal(DateTime.Today.AddDays(-6), TELRINEXSettings.ReadSettings().LastUpdateCheck);

                File.Delete(Path.Combine(server.Folder, "packages.xml"));
                StartCheck(DateTime.Today.AddDays(-7));
                Assert.True(server.WaitFor("packages.xml -> 404"));
                Thread.Sleep(500);
                Assert.Null(announced);
                Assert.Equal(DateTime.Today.AddDays(-7), TELRINEXSettings.ReadSettings().LastUpdateCheck);
            }
        }

        [Fact]
        public void Upload2ServerDeliversLastMonthsZip()
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(StatisticsHelper).Assembly.Location), "data", "statistics");
            string thisMonth = DateTime.Today.ToString("MMyyyy");
            bool hadThisMonth = Directory.Exists(dir) && Directory.GetFiles(dir, thisMonth + "_*.stats").Any();
            StatisticsHelper.Statistics();
            string current = Directory.GetFiles(dir, thisMonth + "_*.stats").Single();
            // Last month's file: same machine id, the month before
            string last = Path.Combine(dir, DateTime.Today.AddMonths(-1).ToString("MMyyyy") + Path.GetFileName(current).Substring(6));
            string content = File.ReadAllText(current).Replace("<Levels count=\"0\" />", "<Levels count=\"7\" />");
            File.WriteAllText(last, content);
            try
            {
                using (var server = StandIn.VendorServer())
                {
                    // Sent over TLS through the proxy: the stand-in's certificate is trusted in this process only, as a root
                    // added to Mono's TLS defaults (Mono's HttpClient ignores ServicePointManager's callback)
                    var defaults = Type.GetType("Mono.Security.Interface.MonoTlsSettings, Mono.Security").GetProperty("DefaultSettings").GetValue(null);
                    var anchors = defaults.GetType().GetProperty("TrustAnchors");
                    var anchorsBefore = anchors.GetValue(defaults);
                    anchors.SetValue(defaults, new X509CertificateCollection { new X509Certificate2(Path.Combine(server.Folder, "VendorServer.pfx"), "VendorServer") });
                    try { StatisticsHelper.Upload2Server(); }
                    finally { anchors.SetValue(defaults, anchorsBefore); }
                    Assert.True(server.WaitFor("CONNECT update.example:443 POST"));

                    string stored = Path.Combine(server.Folder, "uploaded", Path.GetFileNameWithoutExtension(last) + ".zip");
                    using (var zip = ZipFile.OpenRead(stored))
                    {
                        var entry = zip.Entries.Single();
                        Assert.Equal(Path.GetFileName(last), entry.Name);
                        using (var reader = new StreamReader(entry.Open()))
                            Assert.Equal(content, reader.ReadToEnd());
                    }
                }
            }
            finally
            {
                File.Delete(last);
                File.Delete(Path.ChangeExtension(last, ".zip"));
                if (!hadThisMonth)
                    File.Delete(current);
            }
        }
    }
}
