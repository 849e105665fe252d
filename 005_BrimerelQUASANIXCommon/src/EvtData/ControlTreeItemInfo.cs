using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// A control tree item may have one or several of leaf item, editable item and context menu via flags combination.
    /// </summary>
    [Flags]
    [DataContract]
    public enum ControlTreeItemInfo
    {
        /// <summary>
        /// Item is not a leaf item.
        /// </summary>
        [EnumMember]
        NonLeaf = 0,

        /// <summary>
        /// Item is a leaf item.
        /// </summary>
        [EnumMember]
        IsLeaf = 1,

        /// <summary>
        /// Item is editable.
        /// </summary>
        [EnumMember]
        IsEditable = 2,

        /// <summary>
        /// Item has a context menu.
        /// </summary>
        [EnumMember]
        HasContextMenu = 4
    }
}
