/*
 * Looks up localized strings from the resource set embedded in this assembly. The culture is
 * chosen once, at type initialization, from the language saved in the application settings. A
 * caller can pass a language name to override it for one call, and a failed lookup returns the key
 * itself.
 */
using System;
using TELRINEX.Common.Clss;
using System.Globalization;
using TELRINEX.Common.Logs;
using System.Resources;


namespace PCResources
{
    /// <summary>
    /// Resources 
    /// </summary>
    public static class Resx
    {
        private static ResourceManager res;
        /// <summary>
        /// The static constructor overwrites this after field initializers run, so CurrentCulture
        /// only stands until the settings are read.
        /// </summary>
        private static CultureInfo culture = CultureInfo.CurrentCulture;

        static Resx()
        {
            res = new ResourceManager("PCResources.Languages.Res", typeof(Resx).Assembly);
            // Settings are read only here, so a language changed after first use takes effect only
            // through the per-call argument.
            SettingInfo info = TELRINEXSettings.ReadSettings();
            culture = GetCulture(info.Language);
        }

        /// <summary>
        /// Get language string
        /// </summary>
        /// <param name="name">name of string</param>
        /// <param name="stringCulture">language string</param>
        /// <returns>language's string</returns>
        public static string GetString(string name, string stringCulture = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(stringCulture))
                {
                    // A null result means the key was absent in this culture and its fallbacks, so
                    // the key itself is returned as displayable text.
                    return res.GetString(name, GetCulture(stringCulture)) ?? name;
                }
                return res.GetString(name, culture) ?? name;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the key returned, rather than propagating to the
                // caller.
                Log.WriteAsync(ex.ToString());
                return name;
            }
        }

        private static CultureInfo GetCulture(string language)
        {
            // Matching is exact on the native names: "Deutsch" gives de, while "deutsch" or an
            // unlisted name falls to English.
            switch (language)
            {
                case "English":
                    return CultureInfo.CreateSpecificCulture("en");
                case "Русский":
                    return CultureInfo.CreateSpecificCulture("ru");
                case "Deutsch":
                    return CultureInfo.CreateSpecificCulture("de");
                case "Italiano":
                    return CultureInfo.CreateSpecificCulture("it");
                case "Español":
                    return CultureInfo.CreateSpecificCulture("es");
                case "中文":
                    return CultureInfo.CreateSpecificCulture("zh");
                case "Français":
                    return CultureInfo.CreateSpecificCulture("fr");
                case "Polski":
                    return CultureInfo.CreateSpecificCulture("pl");
                default:
                    return CultureInfo.CreateSpecificCulture("en");
            }
        }
    }

}
