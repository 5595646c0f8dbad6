using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELNERIO.Views;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Statistic;
using Tests.Common;
using Tests.Host;
using Xunit;

namespace Tests.Plugin
{
    // ABOUT, ACTIVATE and OPTIONS, the commands that run without a licence; and the licence gate of the others.
    public class AppTests : IDisposable
    {
        static readonly string LoadLsp = Path.Combine(Path.GetDirectoryName(typeof(FrmSettings).Assembly.Location), "Load.lsp");
        readonly SettingsFile settings = new SettingsFile(null);
        readonly string loader = File.ReadAllText(LoadLsp);

        public AppTests()
        {
            Viewer.Reset();
        }

        public void Dispose()
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<Form>().ToList()) f.Dispose();
            FrmSettings.ImpAsDwg = true;
            File.WriteAllText(LoadLsp, loader);
            settings.Dispose();
        }

        static T Field<T>(Form f, string name) => (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        // The dialog commands show their form with ShowDialog: a timer acts on it once it is up.
        internal static Action OnForm<T>(Action<T> act) where T : Form => () =>
        {
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                var f = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                t.Dispose();
                act(f);
            };
            t.Start();
        };

        // OPTIONS: the choices are saved when the dialog closes; a new language rewrites the
        // PC_Tools file that Load.lsp loads, and is counted last among the languages used.
        [Fact]
        public void OptionsAreSavedAndLoadLspFollowsTheLanguage()
        {
            var lines = HostRun.Run(OnForm<FrmSettings>(f =>
            {
                Field<ComboBox>(f, "cbLanguage").SelectedItem = "Deutsch";
                Field<CheckBox>(f, "chbPlaySound").Checked = false;
                Field<CheckBox>(f, "BuildUCS").Checked = false;
                Field<ComboBox>(f, "ImportAs").SelectedItem = "Images";
                Field<Button>(f, "btnFinish").PerformClick();
            }), "ObleRa_OPTIONS");

            var saved = TELRINEXSettings.ReadSettings();
            Assert.Equal(new object[] { "Deutsch", false, false, false, true }, new object[] { saved.Language, saved.PlaySound, saved.BuildUCSOption, saved.ImportAsDwg, saved.ObleRaProtocol });
            Assert.False(FrmSettings.ImpAsDwg);
            Assert.Equal("(load \"PC_Tools\\\\PC_Tools_DE.lsp\")", File.ReadAllText(LoadLsp).Trim());
            Assert.Equal("Deutsch", StatisticsHelper.Statistics().System.Languages.Split(',').Last());
            Assert.DoesNotContain(lines, l => l.StartsWith("Exception in command"));
        }

        // ABOUT: name, version, licence type, customer and serial; the trial time only for an
        // evaluation licence. The blank logo is read from beside the plug-in.
        [Fact]
        public void AboutShowsVersionAndLicence()
        {
            var texts = new System.Collections.Generic.List<string[]>();
            Action<FrmAbout> read = f =>
            {
                Assert.NotNull(Field<PictureBox>(f, "pbLogo").Image);
                texts.Add(new[] { "lbName", "lbVersion", "lbLicenseType", "lbCustomer", "lbSerial", "lbTrialTime" }.Select(n => Field<Label>(f, n).Text).ToArray());
                Field<Button>(f, "btnOK").PerformClick();
            };
            LicenseValidator.license = new License
            {
                serial_ = 815, customer_ = "Trial Ltd", company_ = "Firm", productVersion_ = 2.1f,
                licenseType_ = License.LICTYPE.EVAL, exp_ = 1893456000, trialTime_ = 90061
            };
            Assert.True(LicenseValidator.IsLicenseValid());

            HostRun.Run(OnForm(read), "ObleRa_ABOUT",
                (Action)(() => LicenseValidator.license.licenseType_ = License.LICTYPE.DONGLE), OnForm(read), "ObleRa_ABOUT");

            Assert.Equal(new[] { "ObleRa 4ZWCAD", "Version 2.1.0.0", "License: eval", "Customer: Trial Ltd", "Serial: 815", "Trial time left: 01:01:01:01" }, texts[0]);
            Assert.Equal(new[] { "License: dongle", "" }, new[] { texts[1][2], texts[1][5] });
        }

        // ACTIVATE runs without a licence and, with no licence manager installed, reports that
        // activation failed; the plug-in's start gave the licence requests its name and version.
        // The other commands stay behind the licence.
        [Fact]
        public void ActivateWithoutLicenceManagerFailsAndCommandsStayLocked()
        {
            Assert.Equal("", LicenseValidator.ReadKeyFromLocalMachine(@"SOFTWARE\ObleRa GmbH\LicTrustManager", "path"));
            LicenseValidator.license = new License();
            LicenseValidator.IsLicenseValid();
            string request = null;

            var lines = HostRun.Run("ObleRa_ACTIVATE", "ObleRa_CREATE_MARKER", "ObleRa_CONNECT_OBLERA",
                (Action)(() => request = (string)typeof(LicenseValidator).GetField("request", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));

            Assert.Contains("Alert: Activate license command was unsuccessful", lines);
            Assert.False(LicenseValidator.IsValid);
            Assert.StartsWith("{\"appName\":\"Z1\",\"appVersion\":2.1,\"pid\":", request);
            Assert.Equal(2, lines.Count(l => l == "ObleRa License is not valid"));
            Assert.DoesNotContain("Dialog: MarkerCreation", lines);
            Assert.DoesNotContain("Oblera Connected", lines);
        }
    }
}
