using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.WS
{
    /// <summary>
    /// One frame on the socket: a call (Operation and Args, with an ID when a reply is awaited),
    /// or the reply to call ID (Result, or Fault when the call threw on the other side).
    /// </summary>
    [DataContract(Namespace = "urn:Brimerel.QUASANIX.Framework.WS")]
    internal sealed class WSMessage
    {
        [DataMember] public long ID;
        [DataMember] public string Operation;
        [DataMember] public object[] Args;
        [DataMember] public object Result;
        [DataMember] public string Fault;
    }
}
