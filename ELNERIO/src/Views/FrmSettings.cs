/*
 * Settings dialog that loads saved options into its controls, lets the user change them, and
 * writes them back when the form closes. On load it localizes every caption and picks default
 * selections, then overwrites them with values from TELRINEXSettings. Closing the form by any
 * route runs WriteIneFileData, which saves the control values and updates the language history in
 * the usage statistics. Changing the language rewrites Load.lsp beside the plugin assembly so the
 * tool name in that file matches the new language. While the dialog is open, the import choice is
 * also mirrored into the static ImpAsDwg flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TELRINEX.Common;

using PCResources;
using TELRINEX.Common.Clss;
using TELRINEX.Common.Statistic;
using ZwSoft.ZwCAD.Runtime;
using Exception = System.Exception;

namespace ELNERIO.Views
{
    public partial class FrmSettings : Form
    {
        public FrmSettings()
        {
            InitializeComponent();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            Text = Resx.GetString("SETTINGS.TEXT");
            lbLanguage.Text = Resx.GetString("SETTINGS.LANGUAGE");
            gbSystem.Text = Resx.GetString("SETTINGS.SYSTEM");
            chbPlaySound.Text = Resx.GetString("SETTINGS.PLAY_SOUND");
            BuildUCS.Text = Resx.GetString("SETTINGS.BUILD_UCS");
            gbConnect4CAD.Text = Resx.GetString("gbConnect4CAD");
            btnBrowse.Text = Resx.GetString("btnBrowse");
            btnFinish.Text = Resx.GetString("FINISH");
            label1.Text = Resx.GetString("Options_Import");
            Import.Text = Resx.GetString("Options_Import_Explained");
            // Index 0 makes English and DWG the defaults; they stay in place if reading the
            // settings fails or the stored language is not one of the listed items.
            cbLanguage.SelectedIndex = 0;
            ImportAs.SelectedIndex = 0;
            
            // Any exception while reading or applying the settings is swallowed, so the controls
            // keep the defaults or whatever values were set before the failure.
            try
            {
                var settings = TELRINEXSettings.ReadSettings();
                if (cbLanguage.Items.Contains(settings.Language))
                {
                    cbLanguage.Text = settings.Language;
                }

                txtPC4CADPath.Text = settings.InterfacePath;
                rbObleRa.Checked = settings.ObleRaProtocol;
                chbPlaySound.Checked = settings.PlaySound;
                BuildUCS.Checked = settings.BuildUCSOption;
                ImportAs.Text = settings.ImportAsDwg ? "DWG" : "Images";
            }
            catch
            {
                // ignored
            }

            // The handlers are attached only after the saved values are applied, so loading a
            // stored language does not rewrite Load.lsp or show the reload popup.
            cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;
            ImportAs.SelectedIndexChanged += ImportAs_SelectedIndexChanged;
        }

        /// <summary>
        /// Because the flag is static, every instance shares it and it outlives the dialog; it
        /// starts true and changes only when the user picks a different import entry.
        /// </summary>
        public static bool ImpAsDwg = true;

        void ImportAs_SelectedIndexChanged(object sender, EventArgs e)
        {
            var type = ImportAs.SelectedItem.ToString();
            ImpAsDwg = type == "DWG";
            ImportAs.SelectedText = type;
        }

        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangePCToolsLanguage();
            PCViews.DlgPopup.ShowPopup(PCViews.DlgPopup.ICON_WARNING, Resx.GetString("SETTINGS.REVIT_RELOAD"), 3000);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            dlgChoosePC4CADPath.Title = "Choose path to belronex4cad.lse file";
            if (dlgChoosePC4CADPath.ShowDialog() == DialogResult.OK)
            {
                txtPC4CADPath.Text = dlgChoosePC4CADPath.FileName;
            }
            else
            {
                txtPC4CADPath.Text = string.Empty;
            }
        }

        /// <summary>
        /// This runs on every close, whether through Finish or the window's close box, so settings
        /// are saved each time; no path closes the form without saving.
        /// </summary>
        private void FrmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            WriteIneFileData();
        }

        private void WriteIneFileData()
        {
            var settings = new SettingInfo
            {
                Language = cbLanguage.Text,
                InterfacePath = txtPC4CADPath.Text,
                ObleRaProtocol = rbObleRa.Checked,
                PlaySound = chbPlaySound.Checked,
                BuildUCSOption = BuildUCS.Checked,
                ImportAsDwg = ImportAs.Text == "DWG"
            };
            TELRINEXSettings.WriteSettings(settings);

            var statistics = StatisticsHelper.Statistics();
            var language = settings.Language;
            // Keeps a comma-separated history with the current language moved to the end and never
            // duplicated. For example, with "English,Deutsch" stored and English chosen, the list
            // becomes Deutsch, English and is saved as "Deutsch,English".
            var languages = statistics.System.Languages.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
            languages.Remove(language);
            languages.Add(language);
            if (languages.Count == 1)
            {
                statistics.System.Languages = string.Join("", languages);
            }
            else
            {
                statistics.System.Languages = string.Join(",", languages);
            }

            StatisticsHelper.Save(statistics);
        }

        private void ChangePCToolsLanguage()
        {
            var appFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var filePath = Path.Combine(appFolder, "Load.lsp");
            var content = File.ReadAllText(filePath);
            // Matches any word that starts with PC_Tools and has at least one more word character,
            // in any letter case; a bare PC_Tools is not matched.
            var regex = new System.Text.RegularExpressions.Regex(@"\bPC_Tools\w+", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            var replacement = getLispToolNameForLanguage();
            content = regex.Replace(content, replacement);

            File.WriteAllText(filePath, content);
        }

        private string getLispToolNameForLanguage()
        {
            switch (cbLanguage.Text)
            {
                case "Deutsch":
                    return Resx.GetString("PC_Tools", "Deutsch");
                case "中文":
                    return Resx.GetString("PC_Tools", "中文");
                default:
                    return Resx.GetString("PC_Tools", "English");
            }
        }
        
    }
}
