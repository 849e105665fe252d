using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Both lists are required, so send an empty list rather than null when nothing of that kind is
    /// set.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class PropertySetValues
    {
        /// <summary>
        /// Current values of all Composite Properties to be set.
        /// </summary>
        [Required]
        [DataMember]
        public List<CompositeSetValue> CompositeValues { get; set; }

        /// <summary>
        /// Current values of the Simple Properties to be set.
        /// </summary>
        [Required]
        [DataMember]
        public List<SimpleSetValue> SimpleValues { get; set; }
    }
}
