using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for getting the children for a specified control item
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeChildrenCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The id of the command item for which to retrieve children
        /// </summary>
        [DataMember]
        public ulong ItemID;
    }
}
