using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Commands;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the RunCommandsWithWait Command
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class RunCommandsWithWaitCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The command data list.
        /// </summary>
        [DataMember]
        public List<Commands.CmdData> CmdData;

        /// <summary>
        /// The type of TC in use
        /// </summary>
        [DataMember]
        public CommandType CmdType;

        /// <summary>
        /// The batch instance identifier.
        /// </summary>
        [DataMember]
        public Guid BatchInstanceID = Guid.NewGuid();

        /// <summary>
        /// The report identifier.
        /// </summary>
        [DataMember]
        public Guid ReportID = Guid.NewGuid();
    }
}
