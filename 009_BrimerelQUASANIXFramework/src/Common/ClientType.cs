using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Common
{
    /// <summary>
    /// The base class for all ClientTypes. A Client Type defines the interface,
    /// version, and service provided to the Framework by a client.
    /// This class is useful in defining <see cref="CommandData"/>'s ExecuteClientType
    /// or <see cref="EventData"/>'s SourceClientType.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class ClientType : TypeEqualityObject
    {
    }
}
