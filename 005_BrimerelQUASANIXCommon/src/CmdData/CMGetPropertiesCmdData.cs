using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Property IDs are shorts here, while CMSetPropertyCmdData uses an int CMID.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMGetPropertiesCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the property ids.
        /// </summary>
        /// <value>
        /// The property ids.
        /// </value>
        [DataMember]
        public short[] PropertyIDs { get; set; }
    }
}
