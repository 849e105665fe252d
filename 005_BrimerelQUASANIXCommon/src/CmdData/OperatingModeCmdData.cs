/*
 * Command payload carrying one SystemState value, the same shape as VIChangeOperatingModeCmdData.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Devices;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class OperatingModeCmdData : QUASANIXCommandData
    {
        [DataMember]
        public SystemState State { get; set; }
    }
}
