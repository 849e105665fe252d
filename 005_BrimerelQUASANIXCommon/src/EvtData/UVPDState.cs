using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the possible states of the UVPD module
    /// </summary>
    [Serializable]
    [DataContract]
    public enum UVPDState
    {
        /// <summary>
        /// The UVPD state is unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// The module is not ready (e.g. its pump is starting)
        /// </summary>        
        [EnumMember]
        NotReady,
        /// <summary>
        /// The module is in standby
        /// </summary>
        [EnumMember]
        Standby,
        /// <summary>
        /// The module is ready
        /// </summary>
        [EnumMember]
        Ready,
        /// <summary>
        /// There is an error in the module
        /// </summary>
        [EnumMember]
        Error
    }
}
