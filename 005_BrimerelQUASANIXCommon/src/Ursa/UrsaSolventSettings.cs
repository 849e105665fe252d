using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
    /// <summary>
    /// Solvent settings of the Ursa sample handler for a plate.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UrsaSolventSettings
    {
    }
}
