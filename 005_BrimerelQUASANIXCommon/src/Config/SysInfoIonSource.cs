#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SysInfo Ion Source object.
    /// </summary>
    [Serializable]
    public class SysInfoIonSource
    {
        /// <summary>
        /// Gets or sets the active.
        /// </summary>
        /// <value>The active.</value>
        [XmlElement]
        public eSourceType Active { get; set; }

        /// <summary>
        /// Gets or sets the installed.
        /// </summary>
        /// <value>The installed.</value>
        [XmlElement]
        public eInstalledSourceType Installed { get; set; }

        /// <summary>
        ///  Gets or sets the sub source type.
        /// </summary>
        [XmlElement]
        public eSubSourceType SubSourceType { get; set; } = eSubSourceType.Unknown;
    }
}
