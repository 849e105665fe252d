using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.DDI
{
    /// <summary>
    /// Type of the spectrum data packet written to the mass spec data blocks.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum DDISpectrumPacketType
    {
        [EnumMember]
        Unknown,
    }
}
