using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
    /// <summary>
    /// Type of a command run on the Ursa sample handler.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum UrsaCommandType
    {
        [EnumMember]
        General,
    }
}
