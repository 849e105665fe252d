using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Brimerel.DDI.Data.Tags;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents all information about a sample.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SampleData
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
        /// A user-defined name for a sample.
        /// </summary>
        [DataMember]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Is the sample a blank?
        /// </summary>
        [DataMember]
        [Required]
        public bool IsBlank { get; set; }

        /// <summary>
        /// Is the sample locked for preparation?
        /// </summary>
        [DataMember]
        public bool LockedForPreparation { get; set; }

        /// <summary>
        /// The method for the sample.
        /// </summary>
        [DataMember]
        [Required]
        public MethodData MethodData { get; set; }

        /// <summary>
        /// Defines the sample usage for the sample.
        /// </summary>
        [DataMember]
        public SampleUsage SampleUsage { get; set; }

        /// <summary>
        /// The data channel id.
        /// </summary>
        [DataMember]
        public string DataChannelId { get; set; }

        /// <summary>
        /// Tag values
        /// </summary>
        [DataMember]
        public Dictionary<string, DeviceTagValues> DeviceTagValues { get; set; }

        /// <summary>
        /// The Instrument
        /// </summary>
        [DataMember]
        public InstrumentData Instrument { get; set; }
    }
}
