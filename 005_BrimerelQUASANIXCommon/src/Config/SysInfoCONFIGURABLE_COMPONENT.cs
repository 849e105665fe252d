#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Sysinfo configurable component.
    /// </summary>
    [Serializable]
    public class SysInfoCONFIGURABLE_COMPONENT
    {
        /// <summary>
        /// Gets or sets the etd config.
        /// </summary>
        /// <value>The etd config.</value>
        [XmlElement]
        public string ETDCONFIG { get; set; }

        /// <summary>
        /// Gets or sets the etd type.
        /// </summary>
        /// <value>The etd type.</value>
        [XmlElement]
        public string ETDTYPE { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the in use.
        /// </summary>
        /// <value>The in use.</value>
        [XmlAttribute]
        public string InUse { get; set; }
    }
}
