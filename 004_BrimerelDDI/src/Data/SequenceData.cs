using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents all information about a sequence of samples.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SequenceData
    {
        /// <summary>
        /// The samples of the sequence.
        /// </summary>
        [DataMember]
        [Required]
        public List<SampleData> Samples { get; set; }

        /// <summary>
        /// A Universally Unique IDentifier.
        /// This ID may be shared among the types of state persistence below
        /// <see cref="Instance"/> <see cref="Protocol"/>
        /// <see cref="Library.Core.ProtocolCompleted"/>
        /// </summary>
        [DataMember]
        [Required]
        public string SequenceId { get; set; }

        /// <summary>
        /// A user-defined name for a sequence.
        /// </summary>
        [DataMember]
        [Required]
        public string Name { get; set; } = null;
    
        /// <summary>
        /// Tag values for tags that are declared in the sequence.
        /// </summary>
        [DataMember]
        public Dictionary<string, DeviceTagValues> DeviceTagValues { get; set; }

        /// <summary>
        /// The sample data for the sequence begin sample.
        /// </summary>
        [DataMember]
        public SampleData SequenceBeginSample { get; set; }

        /// <summary>
        /// The sample data for the sequence end sample.
        /// </summary>
        [DataMember]
        public SampleData SequenceEndSample { get; set; }
   
    }
}
