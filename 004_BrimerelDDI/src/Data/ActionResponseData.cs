using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents a response to an action command
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActionResponseData
    {
        /// <summary>
        /// Identifies the started action instance, to be used in later state queries.
        /// </summary>
        [DataMember]
        [Required]
        public string InstanceId { get; set; }
    }

    /// <summary>
    /// Represents data for canceling an action
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActionCancelResponseData
    {
        /// <summary>
        /// The outcome of a cancel request.
        /// </summary>
        [DataMember]
        [Required]
        public ActionCancelResponse Response { get; set; }
    }
}
