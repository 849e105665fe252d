/*
 * Command payload carrying a single vial string.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class VIReadBarcodeCmdData : QUASANIXCommandData
    {
        [DataMember]
        public string VialString { get; set; }
    }
}
