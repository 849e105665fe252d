/*
 * Defines the serializable tree node (ID, display name, info) and the context-menu entry used by
 * the control-tree events; an entry holds a command name, its item type, a default, a string list,
 * help text and a numeric Min to Max range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class ControlTreeItem
    {
        [DataMember]
        public UInt64 ItemID;

        [DataMember]
        public string DisplayName;

        [DataMember]
        public ControlTreeItemInfo ItemInfo;
    }

    [DataContract]
    [Serializable]
    public class ControlTreeContextItem
    {
        [DataMember]
        public string CommandName;

        /// <summary>
        /// Entries are NoSelection unless a type is assigned.
        /// </summary>
        [DataMember]
        public ControlTreeContextItemType Type = ControlTreeContextItemType.NoSelection;

        [DataMember]
        public string DefaultValue;

        [DataMember]
        public List<string> StringList = new List<string>();

        [DataMember]
        public string Help;

        [DataMember]
        public double Min;

        [DataMember]
        public double Max;
    }
}
