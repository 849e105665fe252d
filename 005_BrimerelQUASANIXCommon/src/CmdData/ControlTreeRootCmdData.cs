using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// QUASANIXCommandData for getting the root item of the control tree
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlTreeRootCmdData : QUASANIXCommandData
    {
    }
}
