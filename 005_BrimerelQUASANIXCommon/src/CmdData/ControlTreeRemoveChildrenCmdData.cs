using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for removing child items of the control tree
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeRemoveChildrenCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// List of identifiers of command items whose domain objects are to be removed as Children
        /// </summary>
        [DataMember]
        public List<ulong> ItemIDs;

        /// <summary>
        /// Constructor Child remove items
        /// </summary>
        public ControlTreeRemoveChildrenCmdData()
        {
            // The list starts empty, so callers can add to it without a null check.
            this.ItemIDs = new List<ulong>();
        }
    }
}
