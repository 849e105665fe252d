/*
 * Decides whether Chromeleon should be used for tuning by reading HKEY_LOCAL_MACHINE. It returns
 * true only when the SII Xcalibur key is missing in every registry view and the Chromeleon 7
 * ProductVersion value parses as version 7.2.10 or higher. Key and value lookups try the default
 * view, then the 64-bit view, then the 32-bit view, and stop at the first hit.
 */
using System;
using Microsoft.Win32;

namespace Brimerel.QUASANIX.Common.SelfCheck
{
    /// <summary>
    /// Class to help on features of Self Check process
    /// </summary>
    public class SelfCheckHelper
    {
        private const RegistryHive registryHive = RegistryHive.LocalMachine;
        private const string registryKeyChrome = @"SOFTWARE\Wow6432Node\Mivotor\Chromeleon\7\";
        private const string registryKeyProductVersion = "ProductVersion";
        private const string registryKeySII = @"SOFTWARE\Wow6432Node\Brimerel\SII Xcalibur";

        /// <summary>
        /// Check if Chromeleon software is installed instead of SII which is able to do a special tune
        /// Chromeleon 7.2.10 is the minimum version
        /// </summary>
        public static bool UseChromeleonForTune()
        {
            // An SII key found in any view decides the result as false, whatever Chromeleon
            // version is present.
            RegistryKey key = GetRegistryKey(registryKeySII);
            if (key == null)
            {
                try
                {
                    string subKeyValue = GetSubKeyValue(registryKeyChrome, registryKeyProductVersion);
                    // The comparison is numeric: "7.2.10" passes, "7.2.9" fails, and "7.2" fails
                    // because a missing build part counts as lower. A value that cannot be parsed
                    // throws, is swallowed, and gives false.
                    if (!string.IsNullOrWhiteSpace(subKeyValue) && new Version(subKeyValue) >= new Version(7, 2, 10))
                    {
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Get Registry Key
        /// </summary>
        private static RegistryKey GetRegistryKey(string subKey)
        {
            // Default view first, then 64-bit, then 32-bit; null only when all three lack the key.
            RegistryKey key = GetRegistryKey(RegistryView.Default, subKey);
            if (key == null)
            {
                key = GetRegistryKey(RegistryView.Registry64, subKey);
                if (key == null)
                {
                    key = GetRegistryKey(RegistryView.Registry32, subKey);
                }
            }
            return key;
        }

        /// <summary>
        /// Get Registry Key
        /// </summary>
        private static RegistryKey GetRegistryKey(RegistryView rv, string subKey)
        {
            // OpenSubKey opens the key read-only and returns null when it is missing.
            RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, rv);
            localKey = localKey.OpenSubKey(subKey);
            return localKey;
        }

        /// <summary>
        /// Get Sub Key Value
        /// </summary>
        private static string GetSubKeyValue(string subKey, string subValueKey)
        {
            string value = GetSubKeyValue(RegistryView.Default, subKey, subValueKey);
            // Empty or whitespace values count as missing, so the next view is tried.
            if (string.IsNullOrWhiteSpace(value))
            {
                value = GetSubKeyValue(RegistryView.Registry64, subKey, subValueKey);
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = GetSubKeyValue(RegistryView.Registry32, subKey, subValueKey);
                }
            }
            return value;
        }

        /// <summary>
        /// Get Sub Key Value
        /// </summary>
        private static string GetSubKeyValue(RegistryView rv, string subKey, string subValueKey)
        {
            // A missing key or value gives an empty string rather than null, which moves the
            // caller on to the next view.
            string value = string.Empty;
            RegistryKey localKey = GetRegistryKey(rv, subKey);
            if (localKey != null)
            {
                value = localKey.GetValue(subValueKey, string.Empty).ToString();
            }
            return value;
        }
    }
}
