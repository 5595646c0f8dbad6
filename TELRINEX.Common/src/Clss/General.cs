/*
 * Holds add-in-wide values as public static fields: resource file paths, timer and counter values,
 * display precision, and customer and serial strings. It also offers small helpers for sounds, the
 * decimal separator, duplicate names and the help page. The static constructor resolves every
 * resource path from the folder of this assembly and reads the precision from TELRINEXSettings, so
 * both are set before any General member is first used. PlaySound and HelpBrowser read the
 * settings again on each call, so they follow the current settings rather than the values at load
 * time.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;

namespace TELRINEX.Common.Clss
{
    public static class General
    {
        public static string RIBBON_TAB = "TELRINEX";
        /// <summary>
        /// Every *_FILE field starts empty and is overwritten by the static constructor, which runs
        /// before the first access to any General member.
        /// </summary>
        public static string MARK_FILE = String.Empty;
        public static string SQUARE_COLUMN_FILE = String.Empty;
        public static string ROUND_COLUMN_FILE = String.Empty;
        public static string BEAM_FILE = String.Empty;
        public static string BOUNDINGBOX_FILE = String.Empty;
        public static string FLEXIJET_DEVICE_FILE = String.Empty;
        public static string WND1_FILE = String.Empty;
        public static string WND2_FILE = String.Empty;
        public static string DR1_FILE = String.Empty;
        public static string DR2_FILE = String.Empty;
        public static string SOUND_SUCCESS_FILE = String.Empty;
        public static string SOUND_SUCCESS_DOUBLE_FILE = String.Empty;
        public static string SOUND_FAILED_FILE = String.Empty;

        public static string CUSTOMER = String.Empty;
        public static string SERIAL_NUMBER = String.Empty;

        /// <summary>
        /// This class never assigns it, so it holds '\0' until set; GetSplitter returns the culture
        /// separator without storing it here.
        /// </summary>
        public static char splitter;
        public static bool pluginStart = true;

        public static int CLOSE_TIMER_TICK = 5000;
        public static int DLG_COUNTER = 20;
        public static int digitPrecision = 1;
        /// <summary>
        /// This starts at 20 because static field initialisers run in textual order, after
        /// DLG_COUNTER is set. Later changes to DLG_COUNTER do not carry over to it.
        /// </summary>
        public static int dlgLicCounter = DLG_COUNTER;

        /// <summary>
        /// Runs once, before the first access to any static member. If reading the settings throws
        /// here, the type fails to initialise and every later use of General throws
        /// TypeInitializationException.
        /// </summary>
        static General()
        {
            SetResourceFilePaths();
        }

        private static void SetResourceFilePaths()
        {
            // Location is the full path of the assembly file, so a DLL in ...\Addin yields
            // ...\Addin\Resources\Beam.rfa for BEAM_FILE. The sound files sit one level deeper, in
            // Resources\Snd.
            string Location = Assembly.GetExecutingAssembly().Location;

            MARK_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\Surveypoint.rfa";
            SQUARE_COLUMN_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\SquareColumn.rfa";
            ROUND_COLUMN_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\RoundColumn.rfa";
            BEAM_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\Beam.rfa";
            BOUNDINGBOX_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\ObleRa_BoundingBox.rfa";

            WND1_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\TELRINEX_Window_1-section.rfa";
            WND2_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\TELRINEX_Window_2-section.rfa";
            DR1_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\TELRINEX_Door_1-section.rfa";
            DR2_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\TELRINEX_Door_2-section.rfa";

            SOUND_SUCCESS_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\Snd\\messung_succes.wav";
            SOUND_SUCCESS_DOUBLE_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\Snd\\cancelalt90.wav";
            SOUND_FAILED_FILE = Path.Combine(Path.GetDirectoryName(Location)) + "\\Resources\\Snd\\messung_failed.wav";
            // The precision is read only here, at type initialisation, so a later settings change
            // reaches digitPrecision only if the field is reassigned.
            digitPrecision = (int)TELRINEXSettings.ReadSettings().Presicion;
        }

        /// <summary>
        /// Convert.ToChar needs a one-character string. This returns ',' under a German culture and
        /// '.' under en-US; a culture with a longer separator makes it throw.
        /// </summary>
        public static char GetSplitter()
        {
            return Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        /// <summary>
        /// The PlaySound setting is read on every call, so turning it off silences the very next
        /// call. SoundPlayer.Play starts playback and returns without waiting for it to finish.
        /// </summary>
        public static void PlaySound(string sndFile)
        {
            if (TELRINEXSettings.ReadSettings().PlaySound)
            {
                using (SoundPlayer player = new SoundPlayer(sndFile))
                {
                    player.Play();
                }
            }
        }

        /// <summary>
        /// Builds only the prefix for a copied name, not the full name, and parses only the text
        /// after the first "Duplicate". For example, "Wall" gives "Duplicate(Wall) - ",
        /// "Duplicate(Wall) - Wall" gives "Duplicate1(Wall) - ", and "Duplicate1(Wall) - Wall"
        /// gives "Duplicate2(Wall) - ".
        /// </summary>
        public static string StringDuplicateCheck(string name)
        {
            string prefix;

            if (name.Contains("Duplicate"))
            {
                string[] strSplit = name.Split(new string[] { "Duplicate" }, StringSplitOptions.None);
                // The text right after "Duplicate" is "(" for a first copy and a number for later
                // copies. Substring throws if "Duplicate" ends the name.
                if (strSplit[1].Substring(0, 1) == "(")
                {
                    string strDigit1 = strSplit[1].Split('(')[1].Split(')')[0];
                    prefix = "Duplicate1" + "(" + strDigit1 + ")" + " - ";
                }
                else
                {
                    // The digits before "(" must parse as an int, or Convert.ToInt32 throws
                    // FormatException. The name inside the first parentheses is carried over
                    // unchanged.
                    int intDigit1 = Convert.ToInt32(strSplit[1].Split('(')[0]);
                    string strDigit2 = strSplit[1].Split('(')[1].Split(')')[0];
                    prefix = "Duplicate" + (intDigit1 + 1) + "(" + strDigit2 + ")" + " - ";
                }
            }
            else
            {
                prefix = "Duplicate" + "(" + name + ") - ";
            }
            return prefix;
        }

        /// <summary>
        /// Opens a tutorial page by passing its address to Process.Start. German and French
        /// language settings get their own page and any other language gets the English one. A
        /// general tutorial page is opened when no settings can be read.
        /// </summary>
        public static void HelpBrowser()
        {
            var setting = TELRINEXSettings.ReadSettings();
            if (setting != null)
            {
                switch (setting.Language)
                {
                    case "Deutsch":
                        System.Diagnostics.Process.Start("http://update.vendor.example/links/revittutorial.php?lang=de");
                        break;

                    case "Français":
                        System.Diagnostics.Process.Start("http://update.vendor.example/links/revittutorial.php?lang=fr");
                        break;

                    default:
                        System.Diagnostics.Process.Start("http://update.vendor.example/links/revittutorial.php?lang=en");
                        break;
                }
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/en/tutorials/cad-tutorials/revit-tutorials/");
            }
        }
    }
}
