/*
 * Adds nothing to its base command data; only the type differs.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class CMGetConfigurationCmdData : QUASANIXCommandData
    {
              
    }
}
