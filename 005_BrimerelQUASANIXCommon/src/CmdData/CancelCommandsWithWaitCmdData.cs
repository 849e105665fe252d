/*
 * Defines no fields, so its type alone sets this command data apart.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class CancelCommandsWithWaitCmdData : QUASANIXCommandData
    {
    }
}
