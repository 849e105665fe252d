using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Reports a database error with free-text details.
    /// </summary>
    public partial class DBErrorCmdData : QUASANIXCommandData
    {
        #region -=-=-=-=-=-=- DATA MEMBER PROPERTIES -=-=-=-=-=-=-
        /// <summary>
        /// Get/Set the additional details about error
        /// </summary>
        [DataMember]
        public String Details { get; set; }

        #endregion
    } // DBErrorCmdData
} // Brimerel.QUASANIX.Common.CmdData
