using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Commands;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Carries only the command ID whose parameters are wanted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetCommandParamsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// The command item ID, the command ID row field in the command config xml file.
        /// </summary>
        [DataMember]
        public string CmdItemID;
    }
}
