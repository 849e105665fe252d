#region Using Directives

using System;
using System.Xml.Serialization;

#endregion

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Sysinfo Gateshead configuration
    /// </summary>
    [Serializable]
    public class SysInfoGateshead
    {
        /// <summary>
        /// Indicate Gateshead Simulator is used
        /// </summary>
        [XmlElement]
        public bool SimulateGH { get; set; } = false;

        /// <summary>
        /// Indicate LC Gateshead Simulator is used
        /// </summary>
        [XmlElement]
        public bool SimulateLC { get; set; } = false;

        /// <summary>
        /// Indicate XC Gateshead Simulator is used
        /// </summary>
        [XmlElement]
        public bool SimulateXC { get; set; } = false;
    }

}
