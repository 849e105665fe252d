/*
 * Pairs a self-check status with its start time in serializable command data.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class NotifySelfCheckUpdateCmdData : QUASANIXCommandData
    {       
        /// <summary>
        /// DateTimeOffset keeps the UTC offset together with the start time.
        /// </summary>
        [DataMember]
        public DateTimeOffset StartTime { get; set; }

        [DataMember]
        public SelfCheckStatus Status { get; set; }
    }
}
