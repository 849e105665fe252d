/*
 * Empty command payload, identified by its type alone, which is registered as a known type of
 * QUASANIXCommandData.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SysParamIndexMappingCmdData : QUASANIXCommandData
    {
    } // SysParamIndexMappingCmdData
} // Brimerel.QUASANIX.Common.CmdData
