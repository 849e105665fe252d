using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// MaxNoOfSharedInstruments is nullable and only meaningful when CanShare is true; null means
    /// no limit was given.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class DeviceShareInfo
    {
        /// <summary>
        /// Indicates if the device is capable of sharing.
        /// </summary>
        [Required]
        [DataMember]
        public bool CanShare { get; set; }

        /// <summary>
        /// If the device can share, indicate how many instruments can share it.
        /// </summary>
        [DataMember]
        public int? MaxNoOfSharedInstruments { get; set; }
    }
}
