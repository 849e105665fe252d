using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for getting diagnostic information about last configuration
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiagConfigCmdData : QUASANIXCommandData
    {
    }
}
