using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Class that contains information about the predicted time.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PredictionData
    {
        /// <summary>
        /// The Instance Id to which the prediction applied.
        /// </summary>
        [DataMember]
        [Required]
        public string InstanceId { get; set; }

        /// <summary>
        /// The Sample Id to which the prediction applied.
        /// </summary>
        [DataMember]
        [Required]
        public string SampleId { get; set; }

        /// <summary>
        /// The prediction error message, if any.
        /// </summary>
        [DataMember]
        public MessageData ErrorMessage { get; set; }

        /// <summary>
        /// The predicted duration of each state.
        /// </summary>
        [DataMember]
        [Required]
        public List<StatePredictionData> StatePredictionDataList { get; set; } = new List<StatePredictionData>();
    }
}
