/*
 * Payload pairing a source type with its list of parameter values. The constructor creates an
 * empty list, so a newly constructed instance enumerates as empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class SourceSettingParamsEventData : QUASANIXEventData
    {
        public SourceSettingParamsEventData()
        {
            SysParamValues = new List<SysParamValue>();
        }

        [DataMember]
        public eSourceType SourceType { get; set; }

        [DataMember]
        public List<SysParamValue> SysParamValues { get; set; }
    }
}
