using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Process parameters an optimization starts with.
    /// </summary>
    [Serializable]
    [DataContract]
    public class OptimizationStateParams
    {
    }
}
