using TELRINEX.Common.Clss;
using TELRINEX.Common.Packages;
using PCResources;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PCViews
{
    /// <summary>
    /// "What's new" dialog, shown when the update server offers a newer version
    /// </summary>
    public partial class FrmUpdateInfo : Form
    {
        /// <summary>
        /// The package of the new version; set before the dialog is shown
        /// </summary>
        public LSEPackages lSEPackages;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FrmUpdateInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inizialization of the form
        /// </summary>
        private void FrmUpdateInfo_Load(object sender, EventArgs e)
        {
            // Set all the language specific texts
            Text = Resx.GetString("UPDATE.TEXT");
            lbVersion.Text = Resx.GetString("UPDATE.VERSION") + " " + lSEPackages.version + "   " + Resx.GetString("UPDATE.REVISION") + " " + lSEPackages.revision;
            btnClose.Text = Resx.GetString("OK");

            // The logo path is relative to the assembly's folder and holds backslashes, which GDI+
            // under Mono doesn't map, so its folder names are passed to Path.Combine as parts.
            pbLogo.Image = Image.FromFile(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), Path.Combine(PluginInfo.getPluginLogo().Split('\\')))); // Show logo
        }

        /// <summary>
        /// Button to close form
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
