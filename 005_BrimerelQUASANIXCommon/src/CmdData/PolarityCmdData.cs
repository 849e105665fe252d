/*
 * Command payload carrying a single ePolarity value. It is registered as a known type so it can
 * travel where QUASANIXCommandData is declared.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class PolarityCmdData : QUASANIXCommandData
    {
        [DataMember]
        public ePolarity Polarity { get; set; }
    } // PolarityCmdData
} // Brimerel.QUASANIX.Common.CmdData
