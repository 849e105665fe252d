using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// MethodId and MethodVersion are optional; when given, MethodId is expected to parse as a
    /// GUID.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class MethodData
    {
        /// <summary>
        /// URL of the method to download.
        /// </summary>
        [Required]
        [DataMember]
        public string MethodUrl { get; set; }

        /// <summary>
        /// Read only information passed to the method, a string parsable as a GUID.
        /// </summary>
        [DataMember]
        public string MethodId { get; set; }

        /// <summary>
        /// Read only information passed to the method.
        /// </summary>
        [DataMember]
        public string MethodVersion { get; set; }
    }
}
