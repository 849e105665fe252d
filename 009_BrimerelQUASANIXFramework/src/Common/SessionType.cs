using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// The base class for all SessionTypes. 
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class SessionType : TypeEqualityObject
    {
    }
}
