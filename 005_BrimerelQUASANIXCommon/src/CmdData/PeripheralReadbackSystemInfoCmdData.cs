/*
 * Command payload with no data members, so its type alone identifies the request. It is listed
 * among the base type's known types.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class PeripheralReadbackSystemInfoCmdData : QUASANIXCommandData
    {
        public PeripheralReadbackSystemInfoCmdData() { }
    }   // PeripheralReadbackSystemInfoCmdData
} // Brimerel.QUASANIX.Common.CmdData
