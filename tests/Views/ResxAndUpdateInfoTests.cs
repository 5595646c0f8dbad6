using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PCResources;
using PCViews;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Packages;
using Xunit;

namespace Tests.Views
{
    public class ResxAndUpdateInfoTests
    {
        // A key missing from the resources comes back as itself; a language's resources fall back to
        // English for keys they don't hold.
        [Fact]
        public void ResxLooksUpTheLanguageAndFallsBackToTheKey()
        {
            Assert.Equal("NO.SUCH_KEY", Resx.GetString("NO.SUCH_KEY"));
            Assert.Equal("NO.SUCH_KEY", Resx.GetString("NO.SUCH_KEY", "Deutsch"));
            Assert.Equal("Beenden", Resx.GetString("FINISH", "Deutsch"));
            Assert.Equal("Finish", Resx.GetString("FINISH", "English"));
            Assert.Equal("Chain", Resx.GetString("MODELLINES.CHAIN", "Deutsch"));

            // The options dialog writes these names into Load.lsp with the regex \bPC_Tools\w+.
            var tools = new Regex(@"^PC_Tools\w+$");
            Assert.Matches(tools, Resx.GetString("PC_Tools", "Deutsch"));
            Assert.Matches(tools, Resx.GetString("PC_Tools", "English"));
            Assert.NotEqual(Resx.GetString("PC_Tools", "English"), Resx.GetString("PC_Tools", "Deutsch"));
            Assert.Equal(Resx.GetString("PC_Tools", "English"), Resx.GetString("PC_Tools", "中文"));
        }

        // The "what's new" dialog shows the logo (a backslashed path beside the assembly) and the new
        // version with its revision; its button closes it.
        [Fact]
        public void UpdateInfoShowsLogoAndNewVersion()
        {
            var plugin = PluginInfo.plugin;
            PluginInfo.plugin = PluginInfo.PC4ZWCAD;
            var logo = Path.Combine(Path.GetDirectoryName(typeof(FrmUpdateInfo).Assembly.Location), "Resources", "img", "4ZWCAD_about.png");
            var made = !File.Exists(logo);
            if (made)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(logo));
                using (var b = new Bitmap(4, 4)) b.Save(logo, System.Drawing.Imaging.ImageFormat.Png);
            }
            try
            {
                using (var dlg = new FrmUpdateInfo())
                {
                    dlg.lSEPackages = new LSEPackages { application = PluginInfo.PC4ZWCAD, version = 2.5m, revision = 7 };
                    dlg.Show();
                    var text = LevelCreationTests.Field<Label>(dlg, "lbVersion").Text;
                    Assert.Contains(2.5m.ToString(), text);
                    Assert.EndsWith(" 7", text);
                    Assert.NotNull(LevelCreationTests.Field<PictureBox>(dlg, "pbLogo").Image);
                    LevelCreationTests.Field<Button>(dlg, "btnClose").PerformClick();
                    Assert.True(LevelCreationTests.Pump(() => dlg.IsDisposed, 2000));
                }
            }
            finally
            {
                PluginInfo.plugin = plugin;
                if (made) File.Delete(logo);
            }
        }
    }
}
