/*
 * Extends MessageData with a serialized sample ID; everything else is inherited.
 */
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
    [DataContract]
    public class AuditMessage : MessageData
    {
        [DataMember]
        public string SampleId { get; set; }
    }
}
