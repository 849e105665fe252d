#region Using Directives

using System;
using System.Xml.Serialization;
using JetBrains.Annotations;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Inlets configuration.
    /// </summary>
    [Serializable]
    public class SysInfoInlets
    {
        /// <summary>
        /// Gets or sets the syringe pump.
        /// </summary>
        /// <value>The syringe pump.</value>
        [XmlElement]
        [CanBeNull]
        public SysInfoSyringePump SyringePump { get; set; }

        /// <summary>
        /// Gets or sets the divert valve.
        /// </summary>
        /// <value>The divert valve.</value>
        [XmlElement]
        [CanBeNull]
        public SysInfoDivertValve DivertValve { get; set; }

        /// <summary>
        /// Gets or sets contact closure data.
        /// </summary>
        [XmlElement]
        [CanBeNull]
        public SysInfoContactClosure ContactClosure { get; set; }
    }
}
