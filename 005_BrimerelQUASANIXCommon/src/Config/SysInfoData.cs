#region Using Directives

using System;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Brimerel.QUASANIX.Common.Log;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Class for SysInfoData.xml configuration.
    /// </summary>
    [Serializable, XmlRoot("QUASANIXSetting")]
    public class SysInfoData : QUASANIXConfigBase<SysInfoData>
    {
        /// <summary>
        /// Gets or sets the config file version.
        /// </summary>
        /// <value>
        /// The config file version.
        /// </value>
        [XmlAttribute("Version")]
        public int ConfigFileVersion { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        [NotNull]
        public SysInfoConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [NotNull]
        public VersionSetting Version { get; set; }
    }
}
