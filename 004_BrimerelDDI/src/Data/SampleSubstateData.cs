using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// The DTO containing information about state properties.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SampleSubstateData
    {
        /// <summary>
        /// The name of the sample substate.
        /// </summary>
        [DataMember]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The detailed reason for why a sample cannot enter a state.
        /// </summary>
        [DataMember]
        public MessageData WaitReason { get; set; }

        /// <summary>
        /// A role aware entity's role in the state.
        /// </summary>
        [DataMember]
        [Required]
        public SynchronizationRole Role { get; set; }

        /// <summary>
        /// The status of the substate
        /// </summary>
        [DataMember]
        [Required]
        public SampleSubstateStatus Status { get; set; }

        /// <summary>
        /// The syncronization data for the substate.
        /// </summary>
        [DataMember]
        public JsonElement? SyncData { get; set; }
    }
}
