using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the BeginQueue Command
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class BeginQueueCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets a value indicating whether session is required to execute the command or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> session required, <c>false</c> session not required.
        /// </value>
        public override bool SessionRequired
        {
            // Beginning a queue always needs a queue-run session that has exclusive access.
            get { return true; }
        }

        /// <summary>
        /// Gets a new instance of type SessionType for the batch to be executed
        /// </summary>
        /// <value>
        /// The type of the required session.
        /// </value>
        public override SessionType RequiredSessionType
        {
            // Each read returns a new session type instance, so do not compare the results by
            // reference.
            get { return new SessionTypeQueueRun(); }
        }

        /// <summary>
        /// Gets a value indicating whether the batch to be executed exclusively or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [exclusive access required]; otherwise, <c>false</c>.
        /// </value>
        public override bool ExclusiveAccessRequired
        {
            get { return true; }
        }

        /// <summary>
        /// This fixed script text is not a DataMember, so it is not serialized; the receiver uses
        /// its own copy of the property.
        /// </summary>
        public string BeginQueueCommand
        {
            get { return "MethodControl.BeginQueue()"; }
        }
    }
}
