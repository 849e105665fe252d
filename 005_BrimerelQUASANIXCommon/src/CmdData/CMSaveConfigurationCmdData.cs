using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Carries the configuration as raw bytes, with no check on their format.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMSaveConfigurationCmdData : QUASANIXCommandData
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
