using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.EvtData
{
    // also used as typed data model that is serialized for APPCOMM execution
    [DataContract]
    [Serializable]
    public class GlutamateRTBinCreateMethodStartEventData : QUASANIXEventData
    {
        /// <summary>
        /// Shares the alignment scan type, so its tolerant equality applies to this set too.
        /// </summary>
        [DataMember]
        public HashSet<MethodParamsForAlignmentParams> MethodParams { get; set; }

        [DataMember]
        public float CycleTimeSec { get; set; }

        public GlutamateRTBinCreateMethodStartEventData()
        {
        }
    }
}
