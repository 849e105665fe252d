#region Using Directives

using System;
using System.Xml.Serialization;

#endregion Using Directives

namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// FTPC Info config class
    /// </summary>
    [Serializable]
    public class FTPCInfo
    {
        /// <summary>
        /// Gets or sets the FTPC MAC address.
        /// </summary>
        /// <value>The FTPC MAC address.</value>
        [XmlElement]
        public string MACaddr { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        [XmlAttribute]
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        [XmlElement(IsNullable = true)]
        public string IPAddress { get; set; }
    }
}
