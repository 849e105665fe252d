using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Both flags default to false, which gives unformatted names and no peripheral devices.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMGetPropertyDescriptionsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets a value indicating whether [format names for cm].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [format names for cm]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool FormatNamesForCM { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include peripheral devices].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include peripheral devices]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IncludePeripheralDevices { get; set; }
    }
}
