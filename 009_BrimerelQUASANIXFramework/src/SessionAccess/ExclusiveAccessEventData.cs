/*
 * Event payload announcing exclusive access taken (ExclusiveAccess true) or freed (false),
 * together with the client involved.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    [Serializable]
    [DataContract]
    public class ExclusiveAccessEventData : EventData
    {
        [DataMember] public bool ExclusiveAccess;
        [DataMember] public ClientIdentifier AccessOwner;
    }
}
