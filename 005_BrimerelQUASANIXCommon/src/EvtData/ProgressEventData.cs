/*
 * Serializable progress payload pairing a numeric EventID with a PrecentageComplete value. It
 * defines no equality check of its own.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class ProgressEventData : QUASANIXEventData
    {
        [DataMember]
        public ushort EventID { get; set; }

        [DataMember]
        public double PrecentageComplete { get; set; }
    }
}
