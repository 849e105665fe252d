using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Carries only the name of the method file used to calculate predictions.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CalculatePredictionsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the name of the method file.
        /// </summary>
        /// <value>
        /// The name of the method file.
        /// </value>
        [DataMember]
        public string MethodFileName { get; set; }
    }
}
