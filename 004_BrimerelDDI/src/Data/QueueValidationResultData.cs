using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// InstanceId is marked required, yet it stays unset when the queue is validated before it
    /// runs.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class QueueValidationResultData : ValidationResultData
    {
        /// <summary>
        /// The instance ID of the queue that was validated. For a queue that has been validated before it is run, the ID will not be set.
        /// </summary>
        [Required]
        [DataMember]
        public string InstanceId { get; set; }

        /// <summary>
        /// List of results; each element contains the ID of a sequence, and the validation results for that sequence
        /// </summary>
        [Required]
        [DataMember]
        public List<SequenceValidationResultData> SequenceValidationResults { get; set; } = new List<SequenceValidationResultData>();
    }
}
