#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Divert valve configuration.
    /// </summary>
    [Serializable]
    public class SysInfoDivertValve
    {
        /// <summary>
        /// Gets or sets the count of divert valves in use.
        /// </summary>
        /// <value>The in use count.</value>
        [XmlAttribute]
        public int InUseCount { get; set; }

        /// <summary>
        /// Gets or sets the divert valve devices.
        /// </summary>
        /// <value>The device list.</value>
        [XmlElement]
        public List<SysInfoDivertValveDevice> Device { get; set; }
    }

    /// <summary>
    /// Divert valve device configuration
    /// </summary>
    [Serializable]
    public class SysInfoDivertValveDevice
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlAttribute]
        public string id { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        [XmlAttribute]
        public string Location { get; set; }
    }
}
