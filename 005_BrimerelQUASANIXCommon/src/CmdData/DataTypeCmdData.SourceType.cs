/*
 * Adds a serialized source type member to the partial DataTypeCmdData command payload.
 */
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    public partial class DataTypeCmdData : QUASANIXCommandData
    {
        [DataMember]
        public eSourceType SourceType { get; set; }
    }
}
