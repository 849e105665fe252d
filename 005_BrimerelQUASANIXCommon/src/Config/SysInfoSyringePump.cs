#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Syrinhe pump configuration.
    /// </summary>
    [Serializable]
    public class SysInfoSyringePump
    {
        /// <summary>
        /// Gets or sets a value indicating whether the syringe pump is in use.
        /// </summary>
        /// <value><c>true</c> if in use; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool InUse { get; set; }
    }
}
