/*
 * Command payload carrying a list of scan events and an ApiEvent flag. ScanEvents is a public
 * field, serialized through its [DataMember] mark.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class ScanEventCmdData : QUASANIXCommandData
    {
        public ScanEventCmdData()
        {
            ApiEvent = false;
            // The list starts empty rather than null, so code building the payload can add events
            // directly.
            ScanEvents = new List<ScanEvent>();
        }

        [DataMember] 
        public bool ApiEvent { get; set; }

        [DataMember] 
        public List<ScanEvent> ScanEvents;
    }
}
