using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Extends DeviceInfo with the URI used for discovery, which is required and must not be null.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class DeviceUriInfo : DeviceInfo
    {
        /// <summary>
        /// The URI at witch the device should be discoverable.
        /// </summary>
        [Required]
        [DataMember]
        public Uri DiscoveryUri { get; set; }
    }
}
