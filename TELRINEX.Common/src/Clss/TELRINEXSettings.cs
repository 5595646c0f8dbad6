/*
 * SettingInfo is a property bag stored as XML in a file under Resources next to the executing
 * assembly. ReadSettings loads that file, and any failure yields a fresh set of defaults instead
 * of an error. WriteSettings serializes the whole object and overwrites the file. UpdateChecker
 * uses this pair to persist LastUpdateCheck.
 */
using TELRINEX.Common.Logs;
using System;
using System.IO;
using System.Reflection;

namespace TELRINEX.Common.Clss
{
    /// <summary>
    /// Public get/set properties and the implicit parameterless constructor let XmlSerializer write
    /// and rebuild every field.
    /// </summary>
    public class SettingInfo
    {
        public string Language { set; get; }
        public decimal DoorHeight { set; get; }
        public decimal DoorWidth { set; get; }
        public decimal WindowHeight { set; get; }
        public decimal WindowWidth { set; get; }
        public bool SmallerTolerance { set; get; }
        public bool BiggerTolerance { set; get; }
        public bool Laser { set; get; }
        public bool Warnings { set; get; }
        public bool NewVariableType { set; get; }
        public decimal Presicion { set; get; }
        public bool PlaySound { set; get; }
        public bool BuildUCSOption { set; get; }
        public decimal Angle { set; get; }
        public string InterfacePath { set; get; }
        public bool FlexiProtocol { set; get; }
        public bool ObleRaProtocol { set; get; }
        public bool ImportAsDwg { set; get; }
        public DateTime LastUpdateCheck { set; get; }
    }

    public static class TELRINEXSettings
    {
        private static readonly string datFilePath;
        /// <summary>
        /// The path is resolved once, from the location of the assembly holding this class.
        /// </summary>
        static TELRINEXSettings()
        {
            datFilePath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\~data8.dat");
        }

        public static SettingInfo ReadSettings()
        {
            SettingInfo settingInfo = null;
            // A missing file, a read error or XML that Deserialize rejects (which returns null)
            // all lead to the defaults below.
            if (File.Exists(datFilePath))
            {
                try
                {
                    var info = File.ReadAllText(datFilePath);
                    settingInfo = Serializer.Deserialize<SettingInfo>(info);
                }
                catch
                { }
            }
            if (settingInfo == null)
            {
                // Properties not set here keep their type defaults. For example, LastUpdateCheck
                // stays DateTime.MinValue, so the next update check runs at once.
                settingInfo = new SettingInfo
                { Language = "English", Presicion = 1, Angle = 2, PlaySound = true, BuildUCSOption = true, FlexiProtocol = false, ObleRaProtocol = true, ImportAsDwg = true };
            }
            return settingInfo;
        }

        public static void WriteSettings(SettingInfo settingInfo)
        {
            // Serialization runs outside the try, so only file write errors are logged; a
            // serialization exception reaches the caller.
            var settings = Serializer.Serialize(settingInfo);
            try
            {
                File.WriteAllText(datFilePath, settings);
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
            }
        }
    }
}
