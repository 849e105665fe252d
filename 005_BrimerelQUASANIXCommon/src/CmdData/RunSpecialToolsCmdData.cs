/*
 * Command payload selecting a special tool action by integer ID. The ID is 0 when not set.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class RunSpecialToolsCmdData : QUASANIXCommandData
    {
        [DataMember]
        public int ActionID { get; set; }
    }
}
