using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Command Data specific to the EndQueue Command
    /// </summary>
    /// <seealso cref="QUASANIXCommandData" />
    [Serializable]
    [DataContract]
    public class EndQueueCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// This fixed script text is not a DataMember, so it is never serialized.
        /// </summary>
        public string EndQueueCommand
        {
            get { return "MethodControl.EndQueue()"; }
        }
    }
}
