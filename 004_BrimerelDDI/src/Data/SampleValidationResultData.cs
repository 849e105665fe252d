/*
 * Holds validation messages for one sample by adding its required sample ID to the inherited
 * Results list, which starts empty.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
    [DataContract]
    public class SampleValidationResultData : ValidationResultData
    {
        /// <summary>
        /// ID of the sample.
        /// </summary>
        [Required]
        [DataMember]
        public string SampleId { get; set; }
    }
}
