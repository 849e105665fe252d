using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Class that contains prediction data about a sample state.
    /// </summary>
    [Serializable]
    [DataContract]
    public class StatePredictionData
    {
        /// <summary>
        /// The name of the state.
        /// </summary>
        [DataMember]
        [Required]
        public SampleRunState State { get; set; }

        /// <summary>
        /// The predicted duration.
        /// </summary>
        [DataMember]
        [JsonPropertyName("predictedStateDurationInMin")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan PredictedDuration { get; set; }

        /// <summary>
        /// The maximum allowed duration. An exception is thrown when this duration has exceeded.
        /// </summary>
        [DataMember]
        [JsonPropertyName("maxStateDurationInMin")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan MaximumDuration { get; set; }

        /// <summary>
        /// The list of substates.
        /// </summary>
        [DataMember]
        public List<SubstateTimePredictionData> SubstateTimePredictionDataList { get; set; } = new List<SubstateTimePredictionData>();
    }
}
