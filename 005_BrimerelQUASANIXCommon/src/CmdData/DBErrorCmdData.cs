using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Reports a database failure by carrying its message text.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class DBErrorCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
