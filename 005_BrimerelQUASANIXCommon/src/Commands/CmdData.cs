/*
 * Serializable message body carrying a command ID, a name-to-value parameter map and related
 * identifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Commands
{
    [Serializable]
    [DataContract]
    public class CmdData
    {
        [DataMember]
        public Guid CmdDataID { get; set; } = Guid.Empty;

        [DataMember]
        public string DDIFullyQualifiedID { get; set; }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public Dictionary<string, string> Params { get; set; }

        public CmdData()
        {
            // Runs only for objects built in code; data contract deserialization skips
            // constructors, so Params then holds whatever was sent.
            Params = new Dictionary<string, string>();
        }

        [DataMember]
        public string DevModeParam { get; set; }
    }
}
