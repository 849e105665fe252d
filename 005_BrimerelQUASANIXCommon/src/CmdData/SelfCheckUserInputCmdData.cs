/*
 * Payload carrying a user's choice during a self-check as a SelfCheckSelection. The empty
 * constructor leaves that choice at its type's default value.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SelfCheckUserInputCmdData : QUASANIXCommandData
    {
        [DataMember]
        public SelfCheckSelection Selection { get; set; }
        public SelfCheckUserInputCmdData() { }
    }
} // Brimerel.QUASANIX.Common.CmdData
