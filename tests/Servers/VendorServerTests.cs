using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Packages;
using TELRINEX.Common.Statistic;
using TELRINEX.Common.Version;
using Tests.Common;
using Xunit;

namespace Tests.Servers
{
    // Update check and statistics upload against the vendor-server stand-in (issue 5).
    public class VendorServerTests
    {
        // Runs the check as the plug-in does at start and waits for it to record LastUpdateCheck; gives the package announced, if any
        static LSEPackages Check(DateTime lastCheck)
        {
            LSEPackages announced = null;
            Action<LSEPackages> handler = pkg => announced = pkg;
            var settings = TELRINEXSettings.ReadSettings();
            settings.LastUpdateCheck = lastCheck;
            TELRINEXSettings.WriteSettings(settings);
            UpdateChecker.OnNewVersion += handler;
            try
            {
                UpdateChecker.Check4Update(PluginInfo.PC4ZWCAD);
                for (int i = 0; i < 100 && TELRINEXSettings.ReadSettings().LastUpdateCheck != DateTime.Today; i++)
                    Thread.Sleep(100);
                Assert.Equal(DateTime.Today, TELRINEXSettings.ReadSettings().LastUpdateCheck);
                return announced;
            }
            finally
            {
                UpdateChecker.OnNewVersion -= handler;
            }
        }

        [Fact]
        public void UpdateCheckAnnouncesNewerPackageOnly()
        {
            using (new SettingsFile(null))
            using (var server = StandIn.VendorServer())
            {
                // packages.xml as shipped: 4ZWCAD newer than the plug-in's 2.1.0.0
                var newer = Check(DateTime.MinValue);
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
                Assert.Null(Check(DateTime.MinValue));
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
                    StatisticsHelper.Upload2Server();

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
