using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// An API event, given as a command, a subcommand and optional raw bytes. Data is left null
    /// unless a caller sets it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ApiEventCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        [DataMember]
        public eApiEvent Command { get; set; }

        /// <summary>
        /// Gets or sets the sub command.
        /// </summary>
        /// <value>
        /// The sub command.
        /// </value>
        [DataMember]
        public ushort SubCommand { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        [DataMember]
        public byte[] Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiEventCmdData"/> class.
        /// </summary>
        public ApiEventCmdData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiEventCmdData"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="subCommand">The sub command.</param>
        public ApiEventCmdData(eApiEvent command, ushort subCommand = 0)
        {
            // The subcommand defaults to 0 when the caller does not give one.
            Command = command;
            SubCommand = subCommand;
        }
    }
}
