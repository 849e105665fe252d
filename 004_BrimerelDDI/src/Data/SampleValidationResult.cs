/*
 * Extends a sample's validation result with a required instance ID, on top of the sample ID and
 * the inherited Results list.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
	[DataContract]
    public class SampleValidationResult : SampleValidationResultData
    {
        /// <summary>
        /// Instance ID of the sample.
        /// </summary>
        [Required]
        [DataMember]
        public string InstanceId { get; set; }
    }
}
