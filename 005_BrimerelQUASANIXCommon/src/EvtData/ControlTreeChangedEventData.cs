/*
 * Announces a change to one control-tree item together with its child items; the child list starts
 * empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeChangedEventData : QUASANIXEventData
    {
        [DataMember]
        public ControlTreeItem Item;

        [DataMember]
        public List<ControlTreeItem> Children = new List<ControlTreeItem>();
    }
}
