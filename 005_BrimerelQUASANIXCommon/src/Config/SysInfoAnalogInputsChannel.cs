#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// SysInfo Analog input channels configurations.
    /// </summary>
    [Serializable]
    public class SysInfoAnalogInputsChannel
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [XmlAttribute]
        public int id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [in use].
        /// </summary>
        /// <value><c>true</c> if [in use]; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool InUse { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        [XmlText]
        public string Label { get; set; }
    }
}
