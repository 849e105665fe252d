using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Base for validation results; the list starts empty so results can be added at once.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class ValidationResultData
    {
        /// <summary>
		/// List of results; each element contains either a result message id and the list of parameters (if any),
		/// or just a result message
		/// </summary>
        [DataMember]
        [Required]
        public List<MessageData> Results { get; set; } = new List<MessageData>();
	}
}
