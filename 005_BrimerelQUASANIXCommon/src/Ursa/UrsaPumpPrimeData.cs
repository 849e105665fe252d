using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
    /// <summary>
    /// Priming data of one Ursa pump.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UrsaPumpPrimeData
    {
    }
}
