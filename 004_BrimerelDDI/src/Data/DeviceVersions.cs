using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Driver and firmware versions are required strings; any further named versions go into
    /// OtherVersions, keyed by name.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class DeviceVersions
    {
        /// <summary>
        /// Indicates the driver version.
        /// </summary>
        [Required]
        [DataMember]
        public string DriverVersion { get; set; }

        /// <summary>
        /// Indicates the firmware version.
        /// </summary>
        [Required]
        [DataMember]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// A dictionary of other version names and their corresponding values.
        /// </summary>
        [Required]
        [DataMember]
        public Dictionary<string, string> OtherVersions { get; set; }
    }
}
