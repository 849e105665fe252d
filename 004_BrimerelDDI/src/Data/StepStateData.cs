/*
 * Reports the state of one step inside a running action, naming the action and its instance as
 * parent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents state data for action step
    /// </summary>
    [Serializable]
    [DataContract]
    public class StepStateData
    {
        [DataMember]
        [Required]
        public string ParentId { get; set; }
        [DataMember]
        [Required]
        public string ParentInstanceId { get; set; }
        [DataMember]
        [Required]
        public string StepId { get; set; }
        /// <summary>
        /// Non-nullable, so [Required] is always met and an absent value reads as the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        [Required]
        public StepState StepState { get; set; }
    }
}
