using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TELRINEX;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Version;

namespace ELNERIO.Views
{
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
        }

        private void FrmAbout_Load(object sender, EventArgs e)
        {
            Text = "ObleRa " + PluginInfo.plugin;
            lbName.Text = "ObleRa " + PluginInfo.plugin;
            lbVersion.Text = "Version " + VersionInfo.GetVersion(PluginInfo.plugin);
            lbLicenseType.Text = "License: " + LicenseValidator.LicType();
            lbCustomer.Text = "Customer: " + LicenseValidator.license.customer_;
            lbSerial.Text = "Serial: " + LicenseValidator.license.serial_;
            // The trial time is shown only for an evaluation licence; other licences leave the
            // line empty.
            lbTrialTime.Text = LicenseValidator.IsEvalLicense() ? "Trial time left: " + LicenseValidator.GetTrialTimeLeft() : string.Empty;

            // The logo path holds backslashes; its parts are combined one by one with the folder
            // of this assembly, so the image is found on every platform.
            var logoParts = new[] { Path.GetDirectoryName(GetType().Assembly.Location) }.Concat(PluginInfo.getPluginLogo().Split('\\')).ToArray();
            pbLogo.Image = Image.FromFile(Path.Combine(logoParts));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
