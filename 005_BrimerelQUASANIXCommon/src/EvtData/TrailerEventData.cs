/*
 * Per-scan trailer payload recording a scan number and its start time. It has no equality
 * override.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class TrailerEventData : QUASANIXEventData
    {
        [DataMember]
        public int ScanNumber { get; set; }
        [DataMember]
        public double ScanStartTime { get; set; }
    }
}
