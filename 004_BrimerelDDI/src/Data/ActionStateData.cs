/*
 * Reports the progress of one running action instance: which action it is, its state, and any
 * notifications, returned values, returned settings, report reference and instrument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents state data for an action
    /// </summary>
    [Serializable]
    [DataContract]
    public class ActionStateData
    {
        [DataMember]
        [Required]
        public string Id { get; set; }
        [DataMember]
        [Required]
        public string InstanceId { get; set; }
        /// <summary>
        /// The enum is nullable so that [Required] can reject a missing state instead of reading it
        /// as the enum's zero value.
        /// </summary>
        [DataMember]
        [Required]
        public ActionState? State { get; set; }
        [DataMember]
        public List<MessageData> Notifications { get; set; }
        [DataMember]
        public List<ReturnData> ReturnValues { get; set; }
        [DataMember]
        public List<ReturnData> ReturnSettings { get; set; }
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public InstrumentData Instrument { get; set; }
    }
}
