using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Brimerel.DDI.Data.Tags;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents update information for a sample.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SampleDataUpdate
    {
        /// <summary>
        /// A Universally Unique IDentifier.
        /// This ID may be shared among the types of state persistence below
        /// <see cref="Instance"/> <see cref="ProtocolConstruction"/>
        /// <see cref="Library.Core.ProtocolCompleted"/>
        /// </summary>
        [DataMember]
        [Required]
        public string SampleId { get; set; }

        /// <summary>
        /// Is the sample locked for preparation?
        /// </summary>
        [DataMember]
        public bool LockForPreparation { get; set; }

        /// <summary>
        /// Tag values
        /// </summary>
        [DataMember]
        public Dictionary<string, DeviceTagValues> DeviceTagValues { get; set; }
    }
}
