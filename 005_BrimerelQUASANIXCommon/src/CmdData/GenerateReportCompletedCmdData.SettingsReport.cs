using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.QUASANIXReports.SettingsReportContent;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Describes which method settings to dump to the log.
    /// </summary>
    public partial class GenerateReportCompletedCmdData : QUASANIXCommandData
    {
        #region -=-=-=-=-=-=- DATA MEMBER PROPERTIES -=-=-=-=-=-=-

        /// <summary>
        /// Get/Set the method object name to dump to the log. If null or empty string the entire method will be logged.
        /// </summary>
        [DataMember]
        public string MethodObjectName { get; set; }

        /// <summary>
        /// Get/Set the flag to signal whether or not to dump the spectrometer settings
        /// </summary>
        [DataMember]
        public Boolean DumpSpectrometerSettings { get; set; }

        /// <summary>
        /// Get/Set the flag to signal whether or not to dump the spectrum acquisition settings
        /// </summary>
        [DataMember]
        public Boolean DumpSpectrumAcquisitionSettings { get; set; }

        /// <summary>
        /// Get/Set the flag to signal whether or not to dump the parameter definitions
        /// </summary>
        [DataMember]
        public Boolean DumpParameterDefinitions { get; set; }

        /// <summary>
        /// Get/Set the flag to signal whether or not to dump the analog channel settings
        /// </summary>
        [DataMember]
        public Boolean DumpAnalogChannels { get; set; }

        #endregion

        /// <summary>
        /// Copies the five fields one-to-one into the report data. A field added here must be added
        /// there too, or it is dropped.
        /// </summary>
        public SettingsReportData ConvertToReportData()
        {
            return new SettingsReportData
            {
                MethodObjectName = MethodObjectName,
                DumpSpectrometerSettings = DumpSpectrometerSettings,
                DumpSpectrumAcquisitionSettings = DumpSpectrumAcquisitionSettings,
                DumpParameterDefinitions = DumpParameterDefinitions,
                DumpAnalogChannels = DumpAnalogChannels
            };
        }
    }
}
