using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Results for one sequence, with one entry per sample.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class SequenceValidationResultData : ValidationResultData
    {
        /// <summary>
        /// ID of the sequence.
        /// </summary>
        [Required]
        [DataMember]
        public string SequenceId { get; set; }

        /// <summary>
        /// List of results; each element contains the ID of a sample, and the validation results for that sample
        /// </summary>
        [Required]
        [DataMember]
        public List<SampleValidationResultData> SampleValidationResults { get; set; } = new List<SampleValidationResultData>();
    }
}
