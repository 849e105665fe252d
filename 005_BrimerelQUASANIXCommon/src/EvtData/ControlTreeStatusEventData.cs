/*
 * Reports the status of one tree item by ID, with its value as text plus a unit and help string,
 * all as public fields.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeStatusEventData : QUASANIXEventData
    {
        [DataMember] 
        public UInt64 ItemID;

        [DataMember] 
        public ControlTreeItemStatus Status;

        [DataMember] 
        public string Value;

        [DataMember] 
        public string Unit;

        [DataMember] 
        public string Help;
    }
}
