using Microsoft.Win32;
using System;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Helper class to get registry key for the device.
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// This key sits under the 32-bit registry view on 64-bit Windows.
        /// </summary>
        private const string registryKeyDevices = @"SOFTWARE\Wow6432Node\Daltelix\XCalibur\Devices\";

        /// <summary>
        /// function to return the registry key associated with the device name.
        /// </summary>        
        /// <param name="deviceName">device name</param>
        /// <returns>RegistryKey</returns>
        public static RegistryKey GetDeviceRegistryKey(string deviceName)
        {
            string fileDevicesKey = registryKeyDevices + deviceName;
            // The key is opened writable, which needs write access to HKLM; the caller owns the
            // returned key and must dispose it.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(fileDevicesKey, true);
            if (key == null)
            {
                throw new ArgumentException("Registry Key not found");
            }

            return key;
        }

        /// <summary>
        /// function to set the value via registry key.
        /// </summary>
        /// <param name="registryKey">Registry Key</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public static void SetRegistryValue(RegistryKey registryKey, string keyName, string keyValue)
        {
            // The value is always written as a string.
            registryKey.SetValue(keyName, keyValue);
        }
    }
}
