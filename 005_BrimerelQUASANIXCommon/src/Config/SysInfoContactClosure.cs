#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SysInfo contact closure configuration.
    /// </summary>
    [Serializable]
    public class SysInfoContactClosure
    {
        /// <summary>
        /// Gets or sets the trigger.
        /// </summary>
        /// <value>The trigger.</value>
        [XmlElement]
        public ContactClosureTrigger Trigger { get; set; }
    }
}
