using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Carries the hierarchy ids of a subdevice; the list is marked required, so validation rejects
    /// a null list.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class SubdeviceData
    {
        /// <summary>
        /// The hierachy Ids of the Subdevice.
        /// </summary>
        [DataMember]
        [Required]
        public List<string> SubdeviceHierarchyIds { get; set; }
    }
}
