/*
 * Payload carrying one switch, EnableTransients, which is false unless it is set.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SpectrumTransientsCmdData : QUASANIXCommandData
    {
        [DataMember]
        public bool EnableTransients { get; set; }
    } // SpectrumTransientsCmdData
} // Brimerel.QUASANIX.Common.CmdData
