using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.MethodData
{
    /// <summary>
    /// Type of compound a calibration setting is requested for.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum CompoundType
    {
        [EnumMember]
        None,
    }
}
