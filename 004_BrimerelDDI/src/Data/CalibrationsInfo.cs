/*
 * Lists calibrations with, for each one, its identifier, the times and outcomes of its last run
 * and last check, the next recommended and required run times, and optional free-form JSON
 * details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Container for calibrations
    /// </summary>
    [Serializable]
    [DataContract]
    public class CalibrationsInfo
    {
        [DataMember]
        [Required]
#pragma warning disable CA2227
        public List<CalibrationInfo> Calibrations { get; set; }
#pragma warning restore CA2227
    }

    /// <summary>
    /// Represents a calibration
    /// </summary>
    [Serializable]
    [DataContract]
    public class CalibrationInfo
    {
        [DataMember]
        [Required]
        public string CalibrationId { get; set; }
        /// <summary>
        /// These DateTimeOffset fields are not nullable, so a time left unset still carries
        /// default(DateTimeOffset) rather than null.
        /// </summary>
        [DataMember]
        public DateTimeOffset LastSuccessfulRun { get; set; }
        [DataMember]
        public DateTimeOffset LastRunTime { get; set; }
        [DataMember]
        public CalibrationState LastRunState { get; set; }
        [DataMember]
        public DateTimeOffset LastCheckTime { get; set; }
        [DataMember]
        public CalibrationState LastCheckState { get; set; }
        [DataMember]
        public DateTimeOffset RecommendedNextRun { get; set; }
        [DataMember]
        public DateTimeOffset RequiredNextRun { get; set; }
        /// <summary>
        /// A nullable JsonElement holds any JSON shape, and null when the detail is absent.
        /// </summary>
        [DataMember]
        public JsonElement? AdditionalInfo { get; set; }
    }
}
