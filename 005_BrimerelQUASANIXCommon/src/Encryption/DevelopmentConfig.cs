using System;
using System.IO;

namespace Brimerel.QUASANIX.Common.Encryption
{
    /// <summary>
    /// Development settings. The gates to development-only commands and features stay shut.
    /// </summary>
    public static class DevelopmentConfig
    {
        /// <summary>
        /// Whether development-only commands and features are open: never here.
        /// </summary>
        public static bool DevMode
        {
            get { return false; }
        }

        /// <summary>
        /// Whether the given MAC address is that of a development machine: never here.
        /// </summary>
        public static bool MatchMACAddress(string macAddress)
        {
            return false;
        }

        /// <summary>
        /// The QUASANIX system folder: the folder above the one that holds the program's assemblies,
        /// ending with a directory separator.
        /// </summary>
        public static string GetQUASANIXSystemPath()
        {
            string binDir = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return Path.GetDirectoryName(binDir) + Path.DirectorySeparatorChar;
        }
    }
}
