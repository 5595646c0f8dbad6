using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;
using Tests.Host;
using Xunit;

namespace Tests.Servers
{
    // ObleRa_ACTIVATE's path against the licence-manager stand-in, which always refuses (issue 4).
    public class LicTrustManagerTests
    {
        const string Key = @"SOFTWARE\ObleRa GmbH\LicTrustManager";

        // Processes running LicTrustManager.exe (under Mono their name is mono's: read the command line)
        static int[] Managers()
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
                .Where(d => { try { return File.ReadAllText("/proc/" + d + "/cmdline").Contains("LicTrustManager.exe"); } catch { return false; } })
                .Select(int.Parse).ToArray();
        }

        static int Refusals()
        {
            return Log.GetContent().Split('\n').Count(l => l.Contains("Request license fails REQUESTFAILED"));
        }

        // Deletes a value and then its key when nothing else is left in it
        static void Clean(RegistryKey root, string value)
        {
            using (var key = root.OpenSubKey(Key, true))
            {
                if (key == null)
                    return;
                key.DeleteValue(value, false);
                if (key.ValueCount > 0 || key.SubKeyCount > 0)
                    return;
            }
            root.DeleteSubKey(Key, false);
        }

        [Fact]
        public void ActivateIsRefusedByTheManager()
        {
            var before = Managers();
            // The installer's step: the manager registers its folder under HKLM
            var register = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicTrustManager.exe"), "--register")
            { UseShellExecute = false, RedirectStandardOutput = true });
            register.StandardOutput.ReadToEnd();
            register.WaitForExit();
            try
            {
                LicenseValidator.license = new License();
                PluginInfo.plugin = PluginInfo.PC4ZWCAD;
                Log.LOG_FILE_NAME = PluginInfo.getLOG_FILE_NAME();
                int refusals = Refusals();

                var lines = HostRun.Run("obleRa_activate");

                Assert.Contains("Alert: Activate license command was unsuccessful", lines);
                Assert.False(LicenseValidator.IsValid);
                Assert.Equal(0u, LicenseValidator.license.serial_);
                Assert.NotEmpty(Managers().Except(before));
                Assert.NotEqual("", LicenseValidator.ReadKeyFromCurrentUser(Key, "port"));
                // The manager answered the licence request, and refused it
                for (int i = 0; i < 50 && Refusals() == refusals; i++)
                    Thread.Sleep(100);
                Assert.Equal(refusals + 1, Refusals());
            }
            finally
            {
                foreach (int pid in Managers().Except(before))
                    Process.GetProcessById(pid).Kill();
                Clean(Registry.LocalMachine, "path");
                Clean(Registry.CurrentUser, "port");
            }
        }
    }
}
