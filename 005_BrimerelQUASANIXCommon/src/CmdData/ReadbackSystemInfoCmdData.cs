/*
 * Empty command payload with an explicit do-nothing constructor. The request is identified only by
 * its type.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class ReadbackSystemInfoCmdData : QUASANIXCommandData
    {
        public ReadbackSystemInfoCmdData() { }
    } // ReadbackSystemInfoCmdData
} // Brimerel.QUASANIX.Common.CmdData
