/*
 * Maps the shared plugin string to host-specific values: a log file name, a license code, a logo
 * path and a registry subkey. plugin must be set to one of the four public constants before these
 * getters are called, because each getter switches on its current value. An unset or unknown value
 * reaches the default branch, which returns an empty string. In that case getPluginRegistryPath
 * returns just the base key.
 */
namespace TELRINEX.Common.Clss
{
    public static class PluginInfo
    {
        /// <summary>
        /// Mutable and shared by every getter, it starts as "", so before it is assigned each
        /// getter falls to default. Matching is ordinal and case-sensitive, so "4revit" matches no
        /// case.
        /// </summary>
        public static string plugin = "";
        // 4Revit 
        public const string TELRINEX = "4Revit";
        //4Brics
        public const string ELNERIO = "4Brics";
        //4AutoCAD
        public const string PC4ACAD = "4AutoCAD";
        //4ZwCAD
        public const string PC4ZWCAD = "4ZWCAD";

        /// <summary>
        /// return log file name based on plugin
        /// </summary>
        /// <returns></returns>
        public static string getLOG_FILE_NAME()
        {
            // Returns a bare file name with no directory, so the caller decides where the log
            // lives.
            switch (plugin)
            {
                case PluginInfo.TELRINEX:
                    return TELRINEX_LOG;
                case PluginInfo.ELNERIO:
                    return ELNERIO_LOG;
                case PluginInfo.PC4ACAD:
                    return PC4ACAD_LOG;
                case PluginInfo.PC4ZWCAD:
                    return PC4ZW_LOG;
                default:
                    return "";
            }
        }

        /// <summary>
        /// license letter: R - Revit, C - BricsCad, A - AutoCAD,Z - ZWCAD
        /// </summary>
        /// <returns></returns>
        public static string getPluginLicenseLetter()
        {
            // Each code is the host letter followed by "1", for example "A1" when plugin equals
            // PC4ACAD.
            switch (plugin)
            {
                case PluginInfo.TELRINEX:
                    return TELRINEX_Plugin;
                case PluginInfo.ELNERIO:
                    return ELNERIO_Plugin;
                case PluginInfo.PC4ACAD:
                    return PC4ACAD_Plugin;
                case PluginInfo.PC4ZWCAD:
                    return PC4ZW_Plugin;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns a relative path, so the caller must resolve it against a base directory.
        /// </summary>
        public static string getPluginLogo()
        {
            switch (plugin)
            {
                case PluginInfo.TELRINEX:
                    return TELRINEX_Logo;
                case PluginInfo.ELNERIO:
                    return ELNERIO_Logo;
                case PluginInfo.PC4ACAD:
                    return PC4ACAD_Logo;
                case PluginInfo.PC4ZWCAD:
                    return PC4ZW_Logo; 
                default:
                    return "";
            }
        }

        public static string getPluginRegistryPath()
        {
            var strPCAppPath = "";
            switch (plugin)
            {
                case PluginInfo.TELRINEX:
                    strPCAppPath =TELRINEX_RKey;
                    break;
                case PluginInfo.ELNERIO:
                    strPCAppPath =ELNERIO_RKey;
                    break;
                case PluginInfo.PC4ACAD:
                    strPCAppPath =PC4ACAD_RKey;
                    break;
                case PluginInfo.PC4ZWCAD:
                    strPCAppPath =PC4ZW_RKey;
                    break;
                default:
                    strPCAppPath ="";
                    break;
            }
            // The subkey is always prefixed with the fixed vendor key. For example, PC4ACAD gives
            // that key followed by PC4ACAD_RKey. An unknown plugin leaves the result ending in a
            // backslash.
            strPCAppPath = @"SOFTWARE\ObleRa GmbH\" + strPCAppPath;

            return strPCAppPath;
        }

        #region TELRINEX const

        /// <summary>
        /// log file name for Revit
        /// </summary>
        private const string TELRINEX_LOG = "TELRINEX_LOG.log";
        /// <summary>
        /// log file name for BricsCad
        /// </summary>
        private const string ELNERIO_LOG = "PC4B_LOG.log";
        /// <summary>
        /// log file name for AutoCAD
        /// </summary>
        private const string PC4ACAD_LOG = "PC4A_LOG.log";
        /// <summary>
        /// log file name for ZWCAD
        /// </summary>
        private const string PC4ZW_LOG = "PC4ZW_LOG.log";

        //////////////////////////////////////////////////////////////////////
        //license letter: R - Revit, C - BricsCad, A - AutoCAD, Z - ZWCAD
        //////////////////////////////////////////////////////////////////////
        private const string TELRINEX_Plugin = "R1";
        private const string ELNERIO_Plugin = "C1";
        private const string PC4ACAD_Plugin = "A1";
        private const string PC4ZW_Plugin = "Z1";

        //logo see what's new dialog
        private const string TELRINEX_Logo = @"Resources\img\4Revit_about.png";
        private const string ELNERIO_Logo = @"Resources\img\4Brics_about.png";
        private const string PC4ACAD_Logo = @"Resources\img\4AutoCAD_about.png";
        private const string PC4ZW_Logo = @"Resources\img\4ZWCAD_about.png";
        /// <summary>
        /// These names are appended under the vendor key by getPluginRegistryPath.
        /// </summary>
        private const string TELRINEX_RKey = "ObleRa 4Revit";
        private const string ELNERIO_RKey = "ObleRa 4Brics";
        private const string PC4ACAD_RKey = "ObleRa 4AutoCAD";
        private const string PC4ZW_RKey = "ObleRa 4ZwCAD";
        #endregion
    }
}
