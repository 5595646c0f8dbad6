/*
 * Checks for a newer package in the background. It runs on a thread-pool task, at most once every
 * seven days according to the stored settings. It downloads an XML package list and picks the
 * entry for the given application. It then builds a version from that entry's version and
 * revision, compares it with the installed one, and raises OnNewVersion if the package is newer.
 * The check date is saved only when the comparison is reached.
 */
using TELRINEX.Common.Logs;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using TELRINEX.Common.Packages;
using TELRINEX.Common.Version;

namespace TELRINEX.Common.Clss
{
    public static class UpdateChecker
    {
        private const string URL = "http://www.license.vendor.example/packages.xml";

        /// <summary>
        /// Raised on the background task's thread, so subscribers that touch UI must marshal to
        /// their own thread.
        /// </summary>
        public static event Action<LSEPackages> OnNewVersion;

        public static void Check4Update(string pluginInfo)
        {
            Task.Factory.StartNew(delegate
            {
                Log.WriteAsync("Start check for update");
                var settings = TELRINEXSettings.ReadSettings();
                Log.WriteAsync("Last check for update:" + settings.LastUpdateCheck.ToString());
                // Example: a last check six days ago puts the date plus seven after today, so the
                // check is skipped. The default MinValue always proceeds.
                if (settings.LastUpdateCheck.AddDays(7) > DateTime.Today)
                    return;

                using (WebClient wb = new WebClient())
                {
                    try
                    {
                        Log.WriteAsync("Get update information from the server");
                        wb.Encoding = Encoding.UTF8;
                        var xmlString = wb.DownloadString(URL);
                        // SingleOrDefault throws if more than one entry matches, and a null result
                        // from Deserialize makes .Packages throw. Both exceptions are caught and
                        // logged below, and no date is saved.
                        var pkg = Serializer
                            .Deserialize<LSE>(xmlString).Packages
                            .Where(pk => pk.application == pluginInfo).SingleOrDefault();
                        if (pkg == null) return;
                        var versionStr = pkg.version.ToString();
                        string[] version;
                        // Example: version "2,5" or "2.5" with revision "13" gives new Version(2,
                        // 5, 0, 13), so the revision fills the fourth slot.
                        if (versionStr.Contains(","))
                            version = pkg.version.ToString().Split(',');
                        else if (versionStr.Contains("."))
                            version = pkg.version.ToString().Split('.');
                        else
                            return;

                        int major = 0;
                        int minor = 0;
                        int build = 0;
                        // Any part count other than two returns without saving the date, so the
                        // check is retried on the next call.
                        if (version.Length == 2)
                        {
                            major = Convert.ToInt32(version[0]);
                            minor = Convert.ToInt32(version[1]);
                            build = Convert.ToInt32(pkg.revision.ToString());
                        }
                        else return;
                        var currentVersion = VersionInfo.GetVersion(pluginInfo);
                        var version1 = new System.Version(major, minor, 0, build);
                        if (currentVersion < version1)
                        {
                            OnNewVersion?.Invoke(pkg);
                        }

                        // Saved whether or not a newer version was found, but not on any early
                        // return or exception.
                        settings.LastUpdateCheck = DateTime.Today;
                        TELRINEXSettings.WriteSettings(settings);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteAsync("update check failed:" + ex.Message);
                    }
                }
            });
        }

        public static string TryParseVersion(System.Version version)
        {
            return "";
        }
    }
}
