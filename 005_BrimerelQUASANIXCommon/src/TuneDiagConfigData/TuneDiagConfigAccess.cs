using System;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.TuneDiagConfigData
{
    public static class TuneDiagConfigAccess
    {
        #region public methods

        /// <summary>
        /// Loads the Tune/Diagnostic UI Configuration (TuneDiagUIConfig.xml) file from QUASANIX configuration.
        /// </summary>
        public static TuneDiagUIConfig GetTuneDiagnosticConfig()
        {
            // Any load error is logged and swallowed, so callers get null rather than an
            // exception.
            TuneDiagUIConfig configData = null;
            try
            {
                configData = QUASANIXConfig.LoadTuneDiagConfig();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            return configData;
        }

        /// <summary>
        /// Loads the Tune/Diagnostic Configuration file specified by the file name.
        /// </summary>
        public static TuneDiagConfig LoadTuneDiagUserFile(string diagFileName)
        {
            // Unlike the other loaders, a load failure here reaches the caller instead of being
            // logged.
            try
            {
                return QUASANIXConfig.LoadTuneDiagUserFile(diagFileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the Tune/Calibration  Configuration (TuneDiagConfigCalibration.xml) file from QUASANIX configuration.
        /// </summary>
        public static TuneDiagConfig GetTuneCalibrationConfig()
        {
            // As with the UI configuration, a failure is logged and null is returned.
            TuneDiagConfig configData = null;
            try
            {
                configData = QUASANIXConfig.LoadTuneCalibrationConfig();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            return configData;
        }
        #endregion public methods
    }
}
