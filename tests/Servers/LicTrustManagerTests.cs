using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ELNERIO.Views;
using Microsoft.Win32;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Logs;
using Tests.Host;
using Tests.Plugin;
using Xunit;

namespace Tests.Servers
{
    // ObleRa_ACTIVATE's path against the licence-manager stand-in, which always refuses,
    // also on a thread that has shown a dialog.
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

        // The installer's step (the manager registers its folder under HKLM), then the test; at the
        // end the managers started since are ended and the keys removed.
        static void Registered(Action<int[]> test)
        {
            var before = Managers();
            var register = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicTrustManager.exe"), "--register")
            { UseShellExecute = false, RedirectStandardOutput = true });
            register.StandardOutput.ReadToEnd();
            register.WaitForExit();
            try
            {
                LicenseValidator.license = new License();
                PluginInfo.plugin = PluginInfo.PC4ZWCAD;
                Log.LOG_FILE_NAME = PluginInfo.getLOG_FILE_NAME();
                test(before);
            }
            finally
            {
                foreach (int pid in Managers().Except(before))
                    Process.GetProcessById(pid).Kill();
                Clean(Registry.LocalMachine, "path");
                Clean(Registry.CurrentUser, "port");
            }
        }

        [Fact]
        public void ActivateIsRefusedByTheManager()
        {
            Registered(before =>
            {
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
            });
        }

        // ZWCAD runs commands and Terminate on its UI thread, which carries WinForms' synchronization
        // context once a dialog was shown. On a pool thread, as here, Task.Run(..).Wait() runs the
        // request inline: it must not wait for its own blocked thread. The guard turns a
        // hang into a failure.
        [Fact]
        public void LicenceRequestsAfterADialogDoNotHang()
        {
            Registered(before =>
            {
                List<string> lines = null;

                var run = Task.Run(() => lines = HostRun.Run(AppTests.OnForm<FrmAbout>(f => f.Close()), "ObleRa_ABOUT", "obleRa_activate"));

                Assert.True(run.Wait(TimeSpan.FromSeconds(60)), "the licence requests hang");
                Assert.Contains("Alert: Activate license command was unsuccessful", lines);
            });
        }
    }
}
