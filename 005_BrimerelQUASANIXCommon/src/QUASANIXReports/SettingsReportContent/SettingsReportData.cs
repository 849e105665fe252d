using System;

namespace Brimerel.QUASANIX.Common.QUASANIXReports.SettingsReportContent
{
    /// <summary>
    /// Which method settings a settings report dumps.
    /// </summary>
    public class SettingsReportData
    {
        /// <summary>
        /// The method object to dump; null or empty for the entire method.
        /// </summary>
        public string MethodObjectName { get; set; }

        public Boolean DumpSpectrometerSettings { get; set; }

        public Boolean DumpSpectrumAcquisitionSettings { get; set; }

        public Boolean DumpParameterDefinitions { get; set; }

        public Boolean DumpAnalogChannels { get; set; }
    }
}
