using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Event Data for Calculated Predictions
    /// </summary>
    [Serializable]
    [DataContract]
    public class CalculatedPredictionsEvtData : QUASANIXEventData
    {
        /// <summary>
        /// Error in reading methon eval
        /// </summary>
        [DataMember]
        public bool ErrorReadingMethod { get; set; }
        /// <summary>
        /// Begin Predicted Duration in seconds
        /// </summary>
        [DataMember]
        public double BeginPredictedDuration { get; set; }
        /// <summary>
        /// PreRun Predicted Duration in seconds
        /// </summary>
        [DataMember]
        public double PreRunPredictedDuration { get; set; }

        /// <summary>
        /// PreRun Maximum Duration in seconds
        /// </summary>
        [DataMember]
        public double PreRunMaximumDuration { get; set; }

        /// <summary>
        /// Run Predicted Duration in seconds
        /// </summary>
        [DataMember]
        public double RunPredictedDuration { get; set; }
        /// <summary>
        /// PostRun Predicted Duration in seconds
        /// </summary>
        [DataMember]
        public double PostRunPredictedDuration { get; set; }
        /// <summary>
        /// End Predicted Duration in seconds
        /// </summary>
        [DataMember]
        public double EndPredictedDuration { get; set; }
    }
}
