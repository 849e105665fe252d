using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents progress data for a batch action
    /// ProgressValue is a calculated percentage of completion
    /// </summary>
    [Serializable]
    [DataContract]
    public class BatchActionProgressData
    {
        /// <summary>
        /// Identifies the batch run the progress belongs to.
        /// </summary>
        [DataMember]
        [Required]
        public string InstanceId { get; set; }
        [DataMember]
        public List<MessageData> Messages { get; set; }
        /// <summary>
        /// Nullable so a missing value fails validation. It is read within ProgressMinValue and
        /// ProgressMaxValue, for example 40 on the default 0 to 100 scale.
        /// </summary>
        [DataMember]
        [Required]
        public int? ProgressValue { get; set; }
        /// <summary>
        /// The default 0 to 100 range makes ProgressValue a percentage.
        /// </summary>
        [DataMember]
        public int ProgressMinValue { get; set; } = 0;
        [DataMember]
        public int ProgressMaxValue { get; set; } = 100;
    }
}
