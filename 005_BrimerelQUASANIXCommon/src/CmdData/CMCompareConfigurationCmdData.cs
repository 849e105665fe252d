using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Carries the configuration as raw bytes, to be compared against the current one.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMCompareConfigurationCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        [DataMember]
        public byte[] Config { get; set; }
    }
}
