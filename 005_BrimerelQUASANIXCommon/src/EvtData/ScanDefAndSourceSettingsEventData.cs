/*
 * Payload that bundles a source type, a scan definition list and a list of source parameter values
 * into one serializable event. Neither list is created by default, so each stays null until it is
 * set.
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
    public class ScanDefAndSourceSettingsEventData : QUASANIXEventData
    {
        [DataMember]
        public eSourceType SourceType { get; set; }
        
        [DataMember]
        public List<ScanEvent> ScanDefinition { get; set; }
        
        [DataMember]
        public List<SysParamValue> SourceSettings { get; set; }
    }
}
