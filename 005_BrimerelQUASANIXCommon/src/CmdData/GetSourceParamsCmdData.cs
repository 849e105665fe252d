using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Names the source type whose parameters are wanted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetSourceParamsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        [DataMember]
        public eSourceType Source { get; set; }
    }
}
