using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the DotCommand command
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class DotCommandCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the dot command.
        /// </summary>
        /// <value>
        /// The dot command.
        /// </value>
        [DataMember]
        public string DotCommand { get; set; }

        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        [DataMember]
        public ErrorConsoleMsgSource Destination { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DotCommandCmdData"/> class.
        /// </summary>
        public DotCommandCmdData()
        {
            // When the caller does not choose a destination, the dot command goes to PPC.
            this.Destination = ErrorConsoleMsgSource.PPC;
        }
    }
}
