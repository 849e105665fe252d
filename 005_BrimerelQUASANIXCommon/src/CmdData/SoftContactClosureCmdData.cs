/*
 * Command payload with no data members. Its type alone identifies the request, and the constructor
 * does nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SoftContactClosureCmdData : QUASANIXCommandData
    {
        public SoftContactClosureCmdData() { }
    }   // SoftContactClosureCmdData
}   // Brimerel.QUASANIX.Common.CmdData
