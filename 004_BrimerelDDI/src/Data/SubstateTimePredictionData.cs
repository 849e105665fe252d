using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Class that contains prediction data about a sample's substate.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SubstateTimePredictionData
    {
        /// <summary>
        /// The name of the state.
        /// </summary>
        [DataMember]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The predicted duration.
        /// </summary>
        [DataMember]
        [JsonPropertyName("predictedSubstateDurationInMin")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan PredictedDuration { get; set; }

        /// <summary>
        /// The maximum allowed duration. An exception is thrown when this duration has exceeded.
        /// </summary>
        [DataMember]
        [JsonPropertyName("maxSubstateDurationInMin")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan MaximumDuration { get; set; }

        /// <summary>
        /// A role aware entity's role in the state.
        /// </summary>
        [DataMember]
        [Required]
        public SynchronizationRole Role { get; set; }
    }
}
