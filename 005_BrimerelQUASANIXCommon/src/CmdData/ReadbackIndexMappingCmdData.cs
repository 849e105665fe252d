/*
 * Empty command payload, identified by its type alone, which is registered in
 * QUASANIXCommandData's known types.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class ReadbackIndexMappingCmdData : QUASANIXCommandData
    {
    } // ReadbackIndexMappingCmdData
} // Brimerel.QUASANIX.Common.CmdData
