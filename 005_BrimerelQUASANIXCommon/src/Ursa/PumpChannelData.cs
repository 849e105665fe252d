using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
    /// <summary>
    /// Settings of one Ursa pump channel recorded with a method.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PumpChannelData
    {
    }
}
