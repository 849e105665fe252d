/*
 * Payload pairing a source type with a list of SysParamValue entries. The list is null unless the
 * sender assigns one, so readers cannot assume it exists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SetSourceParamsCmdData : QUASANIXCommandData
    {
        [DataMember]
        public eSourceType Source { get; set; }

        [DataMember]
        public List<SysParamValue> Params { get; set; }
    }
}
