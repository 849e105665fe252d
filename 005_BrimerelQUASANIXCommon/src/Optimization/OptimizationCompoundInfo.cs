using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// A compound of an optimization start entry.
    /// </summary>
    [Serializable]
    [DataContract]
    public class OptimizationCompoundInfo
    {
    }
}
