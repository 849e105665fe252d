/*
 * Payload mapping system parameter names to double values. The constructor creates an empty
 * dictionary with the default comparer, so key lookups are ordinal and case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SystemParamsCmdData : QUASANIXCommandData
    {
        [DataMember]
        public Dictionary<String,Double> Parameters { get; set; }

        public SystemParamsCmdData()
        {
            Parameters = new Dictionary<string, double>();
        }
    }
}
