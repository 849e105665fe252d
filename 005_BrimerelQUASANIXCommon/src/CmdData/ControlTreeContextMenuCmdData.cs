using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for getting the context menu for a specified control item
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeContextMenuCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The id of the command item for which to retrieve context menu data
        /// </summary>
        [DataMember]
        public ulong ItemID;
    }
}
