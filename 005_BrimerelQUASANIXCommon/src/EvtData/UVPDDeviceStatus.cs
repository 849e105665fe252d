/*
 * Serializable snapshot of a UVPD device: a connection flag, a state and a one-byte FaultReg
 * value. It defines no comparison.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class UVPDDeviceStatus
    {
        [DataMember]
        public bool IsConnected { get; set; }
        [DataMember]
        public UVPDState State { get; set; }
        [DataMember]
        public byte FaultReg { get; set; }
    }
}
