/*
 * Carries the root item of the control tree as its single field.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeRootEventData: QUASANIXEventData
    {
        [DataMember]
        public ControlTreeItem Root;        
    }
}
