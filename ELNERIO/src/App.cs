/*
 * Serves as the ZWCAD host's entry point for the plugin. On load it sets the plugin id, hooks
 * assembly resolution and document creation, and starts license validation and an update check. It
 * then creates the toolbar buttons in a disabled state. License-validity events switch the buttons
 * on or off, and a new-version event opens an update dialog. The plugin id is set first because
 * the version lookup and the update check are given it. On unload it stops the interface listener
 * and deactivates the license validator.
 */
using TELRINEX.Common.Clss;
using TELRINEX.Common.Packages;
using TELRINEX.Common.Logs;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ZwSoft.ZwCAD;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Windows;
using TELRINEX;
using TELRINEX.Common.Interface;

namespace ELNERIO
{
    public class App : IExtensionApplication
    {
        internal static PaletteSet PCPanel;

        public void Initialize()
        {

            PluginInfo.plugin = "4ZWCAD";

            System.AppDomain cd = System.AppDomain.CurrentDomain;
            // Hooked before the license and update code runs, so any failed assembly load during
            // those calls reaches the handler below.
            cd.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

            Log.LOG_FILE_NAME = PluginInfo.getLOG_FILE_NAME();

            var documentManager = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager;
            documentManager.DocumentCreated += new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);

            TELRINEX.LicenseValidator.Init(PluginInfo.getPluginLicenseLetter(), TELRINEX.Common.Version.VersionInfo.GetVersion(PluginInfo.plugin).ToString());

            TELRINEX.LicenseValidator.OnLicenseValidityChanged += LicenseValidator_OnLicenseValidityChanged;
            UpdateChecker.OnNewVersion += UpdateChecker_OnNewVersion;
            UpdateChecker.Check4Update(PluginInfo.plugin);
            Buttons.CreateButtons();
            // Buttons start disabled and are enabled only when the license validator raises a
            // validity change with true.
            Buttons.EnableButtons(false);

        }

        /// <summary>
        /// Resolves an assembly the runtime could not find, looking only in this plugin's own
        /// folder and only at DLLs whose file names start with Microsoft or System, ignoring case.
        /// For example, a request for System.Memory with any version matches System.Memory.dll in
        /// that folder. Any other name, or a name with no such file, returns null, and the runtime
        /// carries on with its normal load failure.
        /// </summary>
        private System.Reflection.Assembly MyResolveEventHandler(
        object sender, ResolveEventArgs args)
        {

            string dllInfo = args.Name;
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var fileEntries = Directory.GetFiles(dllPath, "*.dll");
            var result = from file in fileEntries
                         where
                         Path.GetFileNameWithoutExtension(file).StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase)
                         ||
                         Path.GetFileNameWithoutExtension(file).StartsWith("System", StringComparison.OrdinalIgnoreCase)
                         select file;

            bool contains = false;
            string assemblyFileName = "";
            // The lambda records each candidate as it tests it, so when Any stops at a match the
            // variable holds the matching file; the file name must be the requested assembly's
            // name.
            contains = result.Any(file => { assemblyFileName = file; return new AssemblyName(dllInfo).Name.Equals(Path.GetFileNameWithoutExtension(file), StringComparison.OrdinalIgnoreCase); });
            // assemblyFileName is only meaningful when contains is true; otherwise it holds the
            // last file tested or stays empty.
            if (contains)
            {
                return Assembly.LoadFrom(assemblyFileName);
            }
            return null;
        }

        private void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
        }


        private void LicenseValidator_OnLicenseValidityChanged(object sender, bool isValid)
        {
            Buttons.EnableButtons(isValid);
        }

        /// <summary>
        /// Shows the update details modally; the using block disposes the form once the user closes
        /// it.
        /// </summary>
        private void UpdateChecker_OnNewVersion(LSEPackages obj)
        {
            using (var dlg = new PCViews.FrmUpdateInfo())
            {
                dlg.BringToFront();
                dlg.lSEPackages = obj;
                dlg.ShowDialog();
            }
        }

        public void Terminate()
        {
            InterfaceListener.Stop(true);
            // Detaching the handler stops validity changes from reaching the button code after
            // unload.
            TELRINEX.LicenseValidator.OnLicenseValidityChanged -= LicenseValidator_OnLicenseValidityChanged;
            TELRINEX.LicenseValidator.DeActive();
        }
    }
}
