using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Commands;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the RunCommandsWithoutWait Command
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class RunCommandWithoutWaitCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The command item data.
        /// </summary>
        [DataMember]
        public Commands.CmdData CmdData;

        /// <summary>
        /// The type of TC in use
        /// </summary>
        [DataMember]
        public CommandType CmdType;
    }

}
