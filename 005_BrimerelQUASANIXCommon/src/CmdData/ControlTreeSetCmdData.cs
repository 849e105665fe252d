using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for setting control values
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeSetCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The list of values to set
        /// </summary>
        [DataMember]
        public List<ControlTreeSetValue> Values;

        /// <summary>
        /// Constructor
        /// </summary>
        public ControlTreeSetCmdData() : base()
        {
            // The list starts empty, and entries are added one per control value to set.
            this.Values = new List<ControlTreeSetValue>();
        }
    }

    /// <summary>
    /// Data class containing information for setting a control value
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeSetValue
    {
        /// <summary>
        /// The id of the command item to set
        /// </summary>
        [DataMember]
        public ulong ItemID;

        /// <summary>
        /// The name of the command to invoke for setting the value
        /// </summary>
        [DataMember]
        public string CommandName;

        /// <summary>
        /// The argument to set
        /// </summary>
        [DataMember]
        public string Argument;
    }
}
