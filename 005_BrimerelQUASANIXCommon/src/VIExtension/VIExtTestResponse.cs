/*
 * Carries a single string reply as a serializable data contract, with a fixed GUID for COM
 * interop.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.VIExtension
{
    [Guid("48A22708-8E93-4E03-85F0-CFF44BA1521C")]
    [DataContract]
    public class VIExtTestResponse
    {
        [DataMember]
        public string Response { get; set; }
    }
}
