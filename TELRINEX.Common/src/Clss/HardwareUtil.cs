/*
 * Derives a machine fingerprint by querying WMI for the processor ID, the serial of the first
 * physical disk and the baseboard serial, then concatenating the trimmed values and hashing them
 * with HashUtil.GetMD5. A value that cannot be read adds an empty string, so the result is still a
 * 32-character hex string, just built from fewer parts.
 */
using TELRINEX.Common.Logs;
using System;
using System.Management;

namespace TELRINEX.Common.Clss
{
    public static class HardwareUtil
    {

        /// <summary>
        /// CPU, HDD Drive , Motherboard Serial
        /// </summary>
        /// <returns></returns>
        public static string GetUniqueID()
        {
            string cpuInfo = GetInfo("win32_processor", "processorID").Trim();
            string hdInfo = GetInfo("Win32_DiskDrive", "SerialNumber").Trim();
            string baseInfo = GetInfo("Win32_BaseBoard", "SerialNumber").Trim();

            return HashUtil.GetMD5(cpuInfo + hdInfo + baseInfo);
        }

        /// <summary>
        /// Returns the named property of the first matching instance of the WMI class. It returns
        /// an empty string when there is no instance, when the value is null (ToString then throws
        /// inside the try) or when the query fails; errors are logged, not rethrown.
        /// </summary>
        private static string GetInfo(string path, string property)
        {
            try
            {
                using (ManagementClass mc = new ManagementClass(path))
                {
                    using (ManagementObjectCollection mcb = mc.GetInstances())
                    {
                        foreach (ManagementObject mo in mcb)
                        {
                            if (path == "Win32_DiskDrive")
                            {
                                // Only the drive named \\.\PHYSICALDRIVE0 counts; if no drive has
                                // that name, the loop ends and an empty string is returned. The
                                // path test is case-sensitive and matches the exact
                                // "Win32_DiskDrive" passed by GetUniqueID.
                                if (!mo["Name"].ToString().Equals(@"\\.\PHYSICALDRIVE0", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                return mo.Properties[property].Value.ToString();
                            }
                            else
                            {
                                return mo.Properties[property].Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteAsync(ex);
            }

            return String.Empty;
        }
    }
}
