/*
 * Payload reporting the end of a self-check: its result, start and end times, a message, a session
 * identifier, and the completion data of the command that ran.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SelfCheckCompletedCmdData : QUASANIXCommandData
    {
        [DataMember]
        public SelfCheckProcessResult Result { get; set; }
        /// <summary>
        /// StartTime and EndTime are DateTime.MinValue until assigned. Each carries a Kind, so
        /// local and UTC values need conversion before they are compared.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }
        [DataMember]
        public DateTime EndTime { get; set; }
        [DataMember]
        public String Message { get; set; }
        [DataMember]
        public Guid SessionID { get; set; }
        [DataMember]
        public CommandCompleteEventData CommandResult { get; set; }
        public SelfCheckCompletedCmdData() { }
    } // SelfCheckCompletedCmdData
} // Brimerel.QUASANIX.Common.CmdData
