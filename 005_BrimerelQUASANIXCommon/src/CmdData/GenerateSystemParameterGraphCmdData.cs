using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Names the one system parameter whose graph should be drawn.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class GenerateSystemParameterGraphCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the name of the system parameter.
        /// </summary>
        /// <value>
        /// The name of the system parameter.
        /// </value>
        [DataMember]
        public string SysParamName { get; set; }
    }
}
