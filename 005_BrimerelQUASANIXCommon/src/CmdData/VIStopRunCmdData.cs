/*
 * Empty command payload, identified by its type alone.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class VIStopRunCmdData : QUASANIXCommandData
    {
    }
}
