/*
 * Maps an application key to a fixed version number, using one private method for each known key.
 */
using System;


namespace TELRINEX.Common.Version
{
    public static class VersionInfo
    {
        public static System.Version GetVersion(string application)
        {
            // Matching is exact and case-sensitive; any other key, including null, falls to
            // default and yields 0.0.0.0.
            switch (application)
            {
                case "4Revit":
                    return TELRINEXVersion();
                case "4Brics":
                    return ELNERIOVersion();
                case "4AutoCAD":
                    return PC4ACADVersion();
                case "4ZWCAD":
                    return PC4ZWCADVersion();
                default:
                    return new System.Version(0, 0, 0, 0);
            }
        }

        private static System.Version TELRINEXVersion()
        {
            return new System.Version(2, 1, 2, 0);
        }
        private static System.Version ELNERIOVersion()
        {
            return new System.Version(2, 1, 2, 0);
        }
        private static System.Version PC4ACADVersion()
        {
            return new System.Version(2, 1, 2, 0);
        }
        private static System.Version PC4ZWCADVersion()
        {
            return new System.Version(2, 1, 0, 0);
        }
    }
}
