using System.IO;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.InstConfig;
using Brimerel.QUASANIX.Common.TuneDiagConfigData;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Names and loads the QUASANIX configuration files, which sit in the configuration directory.
    /// </summary>
    public static class QUASANIXConfig
    {
        private static string GetConfigFile(string fileName)
        {
            return Path.Combine(QUASANIXDirectory.GetConfigurationDirectory(), fileName);
        }

        public static string GetQUASANIXConfigFileName() { return GetConfigFile("QUASANIXConfig.xml"); }
        public static string GetSystemDataConfigFileName() { return GetConfigFile("QUASANIXSystemData.xml"); }
        public static string GetTuneDiagConfigFileName() { return GetConfigFile("TuneDiagConfig.xml"); }
        public static string GetInstConfigFileName() { return GetConfigFile("INST_CONF.xml"); }
        public static string GetFeatureSupportFileName() { return GetConfigFile("QUASANIXFeatureSupport.xml"); }

        /// <summary>
        /// Loads the board types and their hardware readbacks and outputs (Devices.xml).
        /// </summary>
        public static DeviceRoot LoadDeviceSetting()
        {
            return QUASANIXConfigBase<DeviceRoot>.LoadConfig(GetConfigFile("Devices.xml"), false);
        }

        /// <summary>
        /// Loads the commands that every instrument offers (CommandsCommon.xml).
        /// </summary>
        public static Commands.Commands LoadCmdConfigCommon()
        {
            return QUASANIXConfigBase<Commands.Commands>.LoadConfig(GetConfigFile("CommandsCommon.xml"), false);
        }

        /// <summary>
        /// Loads the instrument's own commands (Commands.xml); they replace common ones of the same ID.
        /// </summary>
        public static Commands.Commands LoadCmdConfig()
        {
            return QUASANIXConfigBase<Commands.Commands>.LoadConfig(GetConfigFile("Commands.xml"), false);
        }

        /// <summary>
        /// Loads the Tune/Diagnostic UI configuration (TuneDiagUIConfig.xml).
        /// </summary>
        public static TuneDiagUIConfig LoadTuneDiagConfig()
        {
            return QUASANIXConfigBase<TuneDiagUIConfig>.LoadConfig(GetConfigFile("TuneDiagUIConfig.xml"), false);
        }

        /// <summary>
        /// Loads a Tune/Diagnostic configuration from the given file.
        /// </summary>
        public static TuneDiagConfig LoadTuneDiagUserFile(string fileName)
        {
            return QUASANIXConfigBase<TuneDiagConfig>.LoadConfig(fileName, false);
        }

        /// <summary>
        /// Loads the Tune/Calibration configuration (TuneDiagConfigCalibration.xml).
        /// </summary>
        public static TuneDiagConfig LoadTuneCalibrationConfig()
        {
            return LoadTuneDiagUserFile(GetConfigFile("TuneDiagConfigCalibration.xml"));
        }
    }
}
