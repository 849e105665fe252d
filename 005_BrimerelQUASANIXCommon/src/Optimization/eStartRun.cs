using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// How an optimization run restarts after the syringe is changed.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum eStartRun
    {
        [EnumMember]
        Continue,
    }
}
