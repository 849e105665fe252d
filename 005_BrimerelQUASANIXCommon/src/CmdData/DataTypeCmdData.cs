using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Carries the data mode to switch to.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class DataTypeCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the data mode.
        /// </summary>
        /// <value>
        /// The data mode.
        /// </value>
        [DataMember]
        public eDataMode DataMode { get; set; }
    }
}
