/*
 * Delivers the context-menu entries for the tree node with the given item ID; the entry list
 * starts empty, not null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeContextMenuEventData : QUASANIXEventData
    {
        [DataMember]
        public UInt64 ItemID;

        [DataMember]
        public List<ControlTreeContextItem> ContextMenu = new List<ControlTreeContextItem>();
    }
}
