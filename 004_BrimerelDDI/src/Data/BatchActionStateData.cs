/*
 * Reports a batch run as a whole: its instance, overall state, report reference, and one
 * ActionStateData per action in it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents state data for a batch action
    /// </summary>
    [Serializable]
    [DataContract]
    public class BatchActionStateData
    {
        [DataMember]
        [Required]
        public string InstanceId { get; set; }
        /// <summary>
        /// Nullable so that [Required] can detect an absent batch state.
        /// </summary>
        [DataMember]
        [Required]
        public BatchActionState? BatchState { get; set; }
        [DataMember]
        public List<ActionStateData> Items { get; set; }
        [DataMember]
        public string ReportId { get; set; }
    }
}
