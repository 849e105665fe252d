/*
 * Delivers the child items of the tree node identified by an unsigned 64-bit item ID; the list
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeChildrenEventData: QUASANIXEventData
    {
        [DataMember]
        public UInt64 ItemID;

        [DataMember]
        public List<ControlTreeItem> Children = new List<ControlTreeItem>();
    }
}
